/*
 * Exposes the main control's current selection to API callers as a list of SelectionApiListItem
 * wrappers, plus the current estate, inquiry and address identifiers as strings and the current
 * view kind. No state is cached: every member reads through _mainControl.Root at call time, so
 * results follow whatever the root holds at that moment. Lookups by an identifier parse the string
 * as a Guid and scan the selection's children, returning the first match wrapped in a new item.
 * Parse errors and missing nodes end as false or null instead of propagating. Each Get...ByDSN
 * method calls its matching Contains... method first and then scans the children a second time.
 */
using System.Collections.Generic;
using System.Linq;
using BelteRel.Common.Tools;
using BelteRel.ISR.MainModule.Selection;

namespace BelteRel.ISR.MainModule.API
{
    public class SelectionApiList : IList<SelectionApiListItem>
    {
        /// <summary>
        /// The only field; every member goes through it to Root, so a wrapper built before Root is
        /// set starts working once Root is set.
        /// </summary>
        ISRMainControl _mainControl;

        public SelectionApiList(ISRMainControl mainControl)
        {
            _mainControl = mainControl;
        }


        public int Count
        {
            get
            {
                // Returns 0 instead of throwing while Root or its Selection is still null.
                if (_mainControl.Root != null && _mainControl.Root.Selection != null)
                {
                    return _mainControl.Root.Selection.ChildsCount;
                }

                return 0;
            }
        }

        public string CurrentEstateDsn
        {
            get
            {

                // The stored identifier is returned only when the estate selection exists and is
                // stored; otherwise the text of Guid.Empty is returned, so callers always get a
                // parseable Guid string.
                if (_mainControl.Root != null && _mainControl.Root.SelectionEstate != null && (_mainControl.Root.SelectionEstate.IsStored))
                    return _mainControl.Root.CurrentEstateDsn.ToString();
                return System.Guid.Empty.ToString();
            }
            internal set
            {
                // A null or empty value resets the identifier to Guid.Empty; text that is not a
                // Guid makes the Guid constructor throw; when Root is null the value is dropped
                // without error.
                if (_mainControl.Root != null)
                    _mainControl.Root.CurrentEstateDsn = !string.IsNullOrEmpty(value) ? new System.Guid(value) : System.Guid.Empty;
            }
        }

        public string CurrentInquiryDsn
        {
            get
            {

                // Same rule as CurrentEstateDsn, keyed on the inquiry selection being present and
                // stored.
                if (_mainControl.Root != null && _mainControl.Root.SelectionInquiry != null &&
                    (_mainControl.Root.SelectionInquiry.IsStored))
                    return _mainControl.Root.CurrentInquiryDsn.ToString();
                return System.Guid.Empty.ToString();
            }
            internal set
            {
                if (_mainControl.Root != null)
                    _mainControl.Root.CurrentInquiryDsn = !string.IsNullOrEmpty(value) ? new System.Guid(value) : System.Guid.Empty;
            }
        }
        public string CurrentAddressDsn
        {
            get
            {
                // Same rule as CurrentEstateDsn, keyed on the address selection being present and
                // stored.
                if (_mainControl.Root != null && _mainControl.Root.SelectionAddress != null && (_mainControl.Root.SelectionAddress.IsStored))
                    return _mainControl.Root.CurrentAddressDsn.ToString();
                return System.Guid.Empty.ToString();
            }
            internal set
            {
                if (_mainControl.Root != null)
                    _mainControl.Root.CurrentAddressDsn = !string.IsNullOrEmpty(value) ? new System.Guid(value) : System.Guid.Empty;
            }
        }

        public int CurrentView
        {
            get
            {
                // Passed straight through to the main control; no range check is made here.
                return _mainControl.CurrentViewKind;
            }
            set
            {
                _mainControl.CurrentViewKind = value;
            }
        }

        /// <summary>
        /// Gets the type of the selection.
        /// </summary>
        /// <value>
        /// The type of the selection.
        /// </value>
        public short SelectionType
        {
            get
            {
                // Computed by the main control on each read, not stored here.
                return _mainControl.SelectionKind();
            }
        }

        public bool BookActOnShortOffer
        {
            // Unlike Count and the identifier getters, this reads Root and Settings without a null
            // check, so it needs Root to be set.
            get { return _mainControl.Root.Settings.BookActivityOnShortOffer; }
        }

        /// <summary>
        /// Returns the selection list item by index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public SelectionApiListItem GetListItemByIndex(int index)
        {
            // Delegates to the indexer, so each call wraps the node in a fresh item.
            return this[index];
        }

        public SelectionApiListItem GetListItemByDSN(string dsn)
        {
            try
            {
                // The existence check parses dsn too, so a null or malformed dsn makes it return
                // false and this method return null without reaching the second scan.
                if (ContainsByDSN(dsn))
                {
                    var children = _mainControl.Root.Selection.Childs();
                    // The Guid is rebuilt from dsn for every child the predicate visits; the first
                    // child whose NodeID matches is wrapped.
                    return new SelectionApiListItem(children.FirstOrDefault(a => a.NodeID.Equals(new System.Guid(dsn))));
                }
                else
                {
                    return null;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public SelectionApiListItem GetListItemByAddressDSN(string dsn)
        {

            try
            {
                // Matches on the child's AddressDSN; when several children share one address,
                // FirstOrDefault picks the first in Childs() order.
                if (ContainsByAddressDSN(dsn))
                {
                    var children = _mainControl.Root.Selection.Childs();
                    return new SelectionApiListItem(children.FirstOrDefault(a => a.AddressDSN.Equals(new System.Guid(dsn))));
                }
                else
                {
                    return null;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public SelectionApiListItem GetListItemByEstateDSN(string dsn)
        {
            try
            {
                // Matches on EstateDSN, so with several children on one estate the first in
                // Childs() order is returned.
                if (ContainsByEstateDSN(dsn))
                {
                    var children = _mainControl.Root.Selection.Childs();
                    return new SelectionApiListItem(children.FirstOrDefault(a => a.EstateDSN.Equals(new System.Guid(dsn))));
                }
                else
                {
                    return null;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public SelectionApiListItem GetListItemByInquiryDSN(string dsn)
        {
            try
            {
                // Matches on InquiryDSN; the first matching child in Childs() order wins.
                if (ContainsByInquiryDSN(dsn))
                {
                    var children = _mainControl.Root.Selection.Childs();
                    return new SelectionApiListItem(children.FirstOrDefault(a => a.InquiryDSN.Equals(new System.Guid(dsn))));
                }
                else
                {
                    return null;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }


        public SelectionApiListItem this[int index]
        {
            get
            {
                // A new wrapper is made on every read, so two reads of one index give distinct
                // objects over the same node, and DoOffer written through either reaches that
                // node. A null element makes the item constructor throw ArgumentNullException.
                return new SelectionApiListItem(_mainControl.Root.Selection.Childs()[index]);
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Determines whether [contains by DSN] [the specified DSN].
        /// </summary>
        /// <param name="dsn">The DSN.</param>
        /// <returns>
        ///   <c>true</c> if [contains by DSN] [the specified DSN]; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsByDSN(string dsn)
        {
            try
            {
                var children = _mainControl.Root.Selection.Childs();
                // A null dsn, text that is not a Guid, or a null Root or Selection all throw
                // inside the try and give false; for example "abc" returns false rather than
                // raising FormatException.
                return children.FirstOrDefault(a => a.NodeID.Equals(new System.Guid(dsn))) != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public bool ContainsByAddressDSN(string dsn)
        {
            try
            {
                var children = _mainControl.Root.Selection.Childs();
                // Same pattern as ContainsByDSN, comparing each child's AddressDSN.
                return children.FirstOrDefault(a => a.AddressDSN.Equals(new System.Guid(dsn))) != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public bool ContainsByEstateDSN(string dsn)
        {
            try
            {
                var children = _mainControl.Root.Selection.Childs();
                // Same pattern, comparing each child's EstateDSN.
                return children.FirstOrDefault(a => a.EstateDSN.Equals(new System.Guid(dsn))) != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public bool ContainsByInquiryDSN(string dsn)
        {
            try
            {
                var children = _mainControl.Root.Selection.Childs();
                // Same pattern, comparing each child's InquiryDSN.
                return children.FirstOrDefault(a => a.InquiryDSN.Equals(new System.Guid(dsn))) != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public int IndexOf(SelectionApiListItem item)
        {
            throw new System.NotImplementedException();
        }
        public void Insert(int index, SelectionApiListItem item)
        {
            throw new System.NotImplementedException();
        }
        public void RemoveAt(int index)
        {
            throw new System.NotImplementedException();
        }
        public void Add(SelectionApiListItem item)
        {
            throw new System.NotImplementedException();
        }
        public void Clear()
        {
            throw new System.NotImplementedException();
        }
        public bool Contains(SelectionApiListItem item)
        {
            throw new System.NotImplementedException();
        }
        public void CopyTo(SelectionApiListItem[] array, int arrayIndex)
        {
            throw new System.NotImplementedException();
        }
        public bool IsReadOnly
        {
            get { throw new System.NotImplementedException(); }
        }
        public bool Remove(SelectionApiListItem item)
        {
            throw new System.NotImplementedException();
        }
        public IEnumerator<SelectionApiListItem> GetEnumerator()
        {
            throw new System.NotImplementedException();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new System.NotImplementedException();
        }
    }
}
