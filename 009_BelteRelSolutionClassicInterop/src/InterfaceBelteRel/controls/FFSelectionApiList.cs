using BelteRel.Classic;
using Microsoft.VisualBasic.CompilerServices;
using System;


namespace BelteRel.Solution.Classic.Interop.InterfaceBelteRel.controls
{

	/// <summary>
	/// Thin wrapper over a host selection object reached only through late binding, so member names
	/// are resolved at run time and a misspelt name fails only when called.
	/// </summary>
	public class FFSelectionApiList
	{

		private System.Object m_oFFSelectionApiList;


		/// <summary>
		/// The host object is stored as given without a null check; a null here surfaces only on
		/// the first member access.
		/// </summary>
		public FFSelectionApiList(System.Object oFFSelectionApiList)
		{
			this.m_oFFSelectionApiList = oFFSelectionApiList;
		}

		/// <summary>
		/// returns the amount of elements in the selection
		/// </summary>
		public int Count
		{
			get
			{
				// The host value is coerced with VB conversion rules, so a numeric string or a
				// double is accepted and a double is rounded.
				return Conversions.ToInteger(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "Count", new object[] { }, null, null, null));
			}
		}

		/// <summary>
		/// returns the type of the current selection
		/// </summary>
		public SelectionType SelectionType
		{
			get
			{
				// The integer is cast to SelectionType without range checking, so an unknown host
				// value yields an undefined enum member instead of an error.
				return (SelectionType)Conversions.ToInteger(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "SelectionType", new object[] { }, null, null, null));
			}
		}


		/// <summary>
		/// returns the current selected view
		/// </summary>
		public int CurrentView
		{
			get
			{
				return Conversions.ToInteger(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "CurrentView", new object[] { }, null, null, null));
			}
		}

		/// <summary>
		/// returns true if the current selection is an estate book element
		/// and the act should be made on a current short offer for this estate
		/// </summary>
		public bool BookActOnShortOffer
		{
			get
			{
				return Conversions.ToBoolean(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "BookActOnShortOffer", new object[] { }, null, null, null));
			}
		}

		/// <summary>
		/// returns the DSN of the selected Estate
		/// </summary>
		public System.Guid CurrentEstateDsn
		{
			get
			{
				// The member is read through late binding and compared as text, so the empty GUID
				// maps straight to Guid.Empty; a null result from the host would throw on ToString
				// before either branch runs.
				if (NewLateBinding.LateGet(m_oFFSelectionApiList, null, "CurrentEstateDsn", new object[] { }, null, null, null).ToString().Equals("00000000-0000-0000-0000-000000000000"))
				{
					return System.Guid.Empty;

				}
				else
				{
					// The member is read a second time rather than reusing the first value, so the
					// host is called twice per access and a selection change in between could
					// yield a different identifier; a string that is not a GUID throws
					// FormatException here.
					System.Guid tempGuid = new System.Guid(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "CurrentEstateDsn", new object[] { }, null, null, null).ToString());

					return tempGuid;

				}
			}
		}

		/// <summary>
		/// returns the DSN of the selected inquiry
		/// </summary>
		public System.Guid CurrentInquiryDsn
		{
			get
			{
				// Same rule as CurrentEstateDsn: the all-zero text form becomes Guid.Empty, and
				// any other value is read again and parsed.
				if (NewLateBinding.LateGet(m_oFFSelectionApiList, null, "CurrentInquiryDsn", new object[] { }, null, null, null).ToString().Equals("00000000-0000-0000-0000-000000000000"))
				{
					return System.Guid.Empty;

				}
				else
				{
					System.Guid tempGuid = new System.Guid(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "CurrentInquiryDsn", new object[] { }, null, null, null).ToString());

					return tempGuid;

				}
			}
		}

		/// <summary>
		/// returns the DSN of the selected address
		/// </summary>
		public System.Guid CurrentAddressDsn 
		{
			get
			{
				// Same rule as CurrentEstateDsn: the all-zero text form becomes Guid.Empty, and
				// any other value is read again and parsed.
				if (NewLateBinding.LateGet(m_oFFSelectionApiList, null, "CurrentAddressDsn", new object[] { }, null, null, null).ToString().Equals("00000000-0000-0000-0000-000000000000"))
				{
					return System.Guid.Empty;

				}
				else
				{
					System.Guid tempGuid = new System.Guid(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "CurrentAddressDsn", new object[] { }, null, null, null).ToString());

					return tempGuid;

				}
			}
		}

		/// <summary>
		/// returns an ApiSelectionListItem of the selection by the given index
		/// </summary>
		public FFSelectionApiListItem GetListItemByIndex(int index)
		{

			FFSelectionApiListItem returnResult = default(FFSelectionApiListItem);

			try
			{
				// The item is wrapped without a null check, unlike the DSN lookups, so a null from
				// the host is passed into the item wrapper unchanged.
				returnResult = new FFSelectionApiListItem(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "GetListItemByIndex", new object[] { index }, null, null, null));
				return returnResult;
			}
			catch (Exception temporaryExceptionVariable)
			{
				var ex = temporaryExceptionVariable;
				// Every host failure is rewrapped in a plain Exception with a translated message
				// and the original kept as inner exception, so callers lose the original exception
				// type.
				throw new System.Exception(string.Format(LanguagePack.TranslateStringUnicode("Es ist ein Fehler beim Zugriff auf ein Element der Selection aufgetreten. Ursache: {0}"), ex.Message), ex);
			}
		}

		/// <summary>
		/// returns an ApiSelectionListItem of the selection by the given DSN
		/// </summary>
		public FFSelectionApiListItem GetListItemByDSN(System.Guid dsn)
		{

			FFSelectionApiListItem returnResult = default(FFSelectionApiListItem);

			try
			{

				// The GUID crosses the late-bound call as its string form, and a missing entry is
				// reported as null instead of an exception; the host is then queried a second time
				// to build the wrapper.
				if (NewLateBinding.LateGet(m_oFFSelectionApiList, null, "GetListItemByDSN", new object[] { dsn.ToString() }, null, null, null) == null)
				{
					returnResult = null;
					return returnResult;
				}

				returnResult = new FFSelectionApiListItem(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "GetListItemByDSN", new object[] { dsn.ToString() }, null, null, null));

				return returnResult;
			}
			catch (Exception temporaryExceptionVariable)
			{
				var ex = temporaryExceptionVariable;
				throw new System.Exception(string.Format(LanguagePack.TranslateStringUnicode("Es ist ein Fehler beim Zugriff auf ein Element der Selection aufgetreten. Ursache: {0}"), ex.Message), ex);
			}
		}

		/// <summary>
		/// returns an ApiSelectionListItem of the selection by the given addressDSN
		/// </summary>
		/// <param name="dsn">address DSN</param>
		public FFSelectionApiListItem GetListItemByAddressDSN(System.Guid dsn)
		{

			FFSelectionApiListItem returnResult = default(FFSelectionApiListItem);

			try
			{

				// Same pattern as GetListItemByDSN: null means no matching entry, otherwise a
				// second lookup supplies the wrapped item.
				if (NewLateBinding.LateGet(m_oFFSelectionApiList, null, "GetListItemByAddressDSN", new object[] { dsn.ToString() }, null, null, null) == null)
				{
					returnResult = null;
					return returnResult;
				}

				returnResult = new FFSelectionApiListItem(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "GetListItemByAddressDSN", new object[] { dsn.ToString() }, null, null, null));

				return returnResult;
			}
			catch (Exception temporaryExceptionVariable)
			{
				var ex = temporaryExceptionVariable;
				throw new System.Exception(string.Format(LanguagePack.TranslateStringUnicode("Es ist ein Fehler beim Zugriff auf ein Element der Selection aufgetreten. Ursache: {0}"), ex.Message), ex);
			}
		}

		/// <summary>
		/// returns an ApiSelectionListItem of the selection by the given estateDSN
		/// </summary>
		/// <param name="dsn">estateDSN</param>
		public FFSelectionApiListItem GetListItemByEstateDSN(System.Guid dsn)
		{

			FFSelectionApiListItem returnResult = default(FFSelectionApiListItem);

			try
			{

				// Same pattern as GetListItemByDSN: null means no matching entry, otherwise a
				// second lookup supplies the wrapped item.
				if (NewLateBinding.LateGet(m_oFFSelectionApiList, null, "GetListItemByEstateDSN", new object[] { dsn.ToString() }, null, null, null) == null)
				{
					returnResult = null;
					return returnResult;
				}

				returnResult = new FFSelectionApiListItem(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "GetListItemByEstateDSN", new object[] { dsn.ToString() }, null, null, null));

				return returnResult;
			}
			catch (Exception temporaryExceptionVariable)
			{
				var ex = temporaryExceptionVariable;
				throw new System.Exception(string.Format(LanguagePack.TranslateStringUnicode("Es ist ein Fehler beim Zugriff auf ein Element der Selection aufgetreten. Ursache: {0}"), ex.Message), ex);
			}
		}

		/// <summary>
		/// returns an ApiSelectionListItem of the selection by the given inquiryDSN
		/// </summary>
		/// <param name="dsn">inquiryDSN</param>
		public FFSelectionApiListItem GetListItemByInquiryDSN(System.Guid dsn)
		{

			FFSelectionApiListItem returnResult = default(FFSelectionApiListItem);

			try
			{

				// Same pattern as GetListItemByDSN: null means no matching entry, otherwise a
				// second lookup supplies the wrapped item.
				if (NewLateBinding.LateGet(m_oFFSelectionApiList, null, "GetListItemByInquiryDSN", new object[] { dsn.ToString() }, null, null, null) == null)
				{
					returnResult = null;
					return returnResult;
				}

				returnResult = new FFSelectionApiListItem(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "GetListItemByInquiryDSN", new object[] { dsn.ToString() }, null, null, null));

				return returnResult;
			}
			catch (Exception temporaryExceptionVariable)
			{
				var ex = temporaryExceptionVariable;
				throw new System.Exception(string.Format(LanguagePack.TranslateStringUnicode("Es ist ein Fehler beim Zugriff auf ein Element der Selection aufgetreten. Ursache: {0}"), ex.Message), ex);
			}
		}

		/// <summary>
		/// returns true if there is an SelectionListItem with the given dsn in the selection
		/// </summary>
		public bool ContainsByDSN(System.Guid dsn)
		{
			// Unlike the lookup methods, the Contains checks have no try/catch, so host errors
			// reach the caller with their original type.
			return Conversions.ToBoolean(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "ContainsByDSN", new object[] { dsn.ToString() }, null, null, null));
		}

		/// <summary>
		/// returns true if there is an SelectionListItem with the given address dsn in the selection
		/// </summary>
		public bool ContainsByAddressDSN(System.Guid dsn)
		{
			return Conversions.ToBoolean(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "ContainsByAddressDSN", new object[] { dsn.ToString() }, null, null, null));
		}

		/// <summary>
		/// returns true if there is an SelectionListItem with the given estate dsn in the selection
		/// </summary>
		public bool ContainsByEstateDSN(System.Guid dsn)
		{
			return Conversions.ToBoolean(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "ContainsByEstateDSN", new object[] { dsn.ToString() }, null, null, null));
		}

		/// <summary>
		/// returns true if there is an SelectionListItem with the given inquiry dsn in the selection
		/// </summary>
		public bool ContainsByInquiryDSN(System.Guid dsn)
		{
			return Conversions.ToBoolean(NewLateBinding.LateGet(m_oFFSelectionApiList, null, "ContainsByInquiryDSN", new object[] { dsn.ToString() }, null, null, null));
		}
	}
}
