/*
 * Typed view of DataRange: the constructor passes both bounds to the base constructor, and the
 * InRange members forward to the base overloads. The typed Minimum and Maximum getters unbox the
 * stored object as T, which throws InvalidCastException if the stored value is not exactly a T,
 * for example a double stored in a DataRange<int>.
 */
using BelteRel.Common.RangeManagement.Interfaces;
using BelteRel.Common.RangeManagement.Interfaces.Generics;

namespace BelteRel.Common.RangeManagement.Generics
{
    public class DataRange<T> : DataRange, IDataRange<T>
    {
        #region Ctors
        public DataRange()
        {
        }

        public DataRange(T minimum, T maximum) : base(minimum, maximum, "")
        {
        }
        #endregion //Ctors

        #region IDataRange<T>

        #region Methods
        IRangeCompareResult IDataRange<T>.InRange(T value)
        {
            return InRange(value);
        }

        IRangeCompareResult IDataRange<T>.InRange(IDataRange<T> rangeToCompare)
        {
            return InRange(rangeToCompare);
        }
        #endregion //Methods

        #region Props
        T IDataRange<T>.Minimum 
        {
            get
            {
                return (T)Minimum;
            }
            set
            {
                Minimum = value;
            }
        }

        T IDataRange<T>.Maximum 
        {
            get
            {
                return (T)Maximum;
            }
            set
            {
                Maximum = value;
            }
        }
        #endregion //Props

        #endregion //IDataRange<T>
    }
}
