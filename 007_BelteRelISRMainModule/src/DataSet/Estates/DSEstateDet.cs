using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.XtraTreeList.Nodes;
using BelteRel.Common;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.DAL;
using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using BelteRel.DAL.Dao.Generic;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;

namespace BelteRel.ISR.MainModule.DataSet.Estates
{
    /// <summary>
    /// One detail field of a property: a field type, an optional option, and text or number range
    /// values.
    /// </summary>
    public class DSEstateDet : DSSubDataNode<DSEstateList, DSEstate, EstateDet>
    {

        #region public properties

        /// <summary>
        /// Gets the estate det dsn.
        /// </summary>
        /// <value>The estate det dsn.</value>
        public Guid EstateDetDSN { get { return GetValue(() => EstateDetDSN); } private set { SetValue(() => EstateDetDSN, value); } }

        /// <summary>
        /// Gets or sets the field type DSN.
        /// </summary>
        /// <value>The field type DSN.</value>
        public Guid FieldTypeDSN { get { return GetValue(() => FieldTypeDSN); } private set { SetValue(() => FieldTypeDSN, value); } }

        /// <summary>
        /// Gets or sets the field type option DSN.
        /// </summary>
        /// <value>The field type option DSN.</value>
        public Guid FieldTypeOptionDSN { get { return GetValue(() => FieldTypeOptionDSN); } private set { SetValue(() => FieldTypeOptionDSN, value); } }

        /// <summary>
        /// Gets or sets the input.
        /// </summary>
        /// <value>The input.</value>
        public String Input { get { return GetValue(() => Input); } set { SetValue(() => Input, value); } }

        /// <summary>
        /// Gets or sets the from input.
        /// </summary>
        /// <value>From input.</value>
        public String FromInput { get { return GetValue(() => FromInput); } set { SetValue(() => FromInput, value); } }

        /// <summary>
        /// Gets or sets to input.
        /// </summary>
        /// <value>To input.</value>
        public String ToInput { get { return GetValue(() => ToInput); } set { SetValue(() => ToInput, value); } }

        /// <summary>
        /// Gets or sets from number.
        /// </summary>
        /// <value>From number.</value>
        public Double FromNumber { get { return GetValue(() => FromNumber); } set { SetValue(() => FromNumber, value); } }

        /// <summary>
        /// Gets or sets to number.
        /// </summary>
        /// <value>To number.</value>
        public Double ToNumber { get { return GetValue(() => ToNumber); } set { SetValue(() => ToNumber, value); } }

        /// <summary>
        /// Gets the field type.
        /// </summary>
        /// <value>The field type.</value>
        public DSFieldType FieldType
        {
            // Resolved from the data set's field types on each read and may be null for an unknown
            // field type.
            get { return this.DataSet.FieldTypes.GetDataNode(FieldTypeDSN); }
        }

        /// <summary>
        /// Gets the field type op.
        /// </summary>
        /// <value>The field type op.</value>
        public DSFieldTypeOption FieldTypeOp
        {
            // Resolved from the global node registry rather than the data set; an empty or unknown
            // option gives whatever GetNode returns for it.
            get { return FFNode.GetNode<DSFieldTypeOption>(this.FieldTypeOptionDSN); }
        }
        #endregion

        #region Overrides of DSDataNode

        /// <summary>
        /// Gets the dao instance.
        /// </summary>
        /// <param name="daoFactory">The dao factory.</param>
        /// <returns></returns>
        protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
        {
            return daoFactory.GetEstateDetDao();
        }

        /// <summary>
        /// Loads from data object.
        /// </summary>
        /// <param name="dtaObj">The dta obj.</param>
        protected internal override void LoadFromDataObject(EstateDet dtaObj)
        {
            // BeginUpdate and EndUpdate are paired through finally, so the update is closed even
            // when a property assignment throws.
            this.BeginUpdate();
            try
            {
                this.EstateDetDSN = dtaObj.DSN;
                this.FieldTypeDSN = dtaObj.FieldTypeDsn;
                this.FieldTypeOptionDSN = dtaObj.FieldTypeOptionDsn;
                this.FromInput = dtaObj.FromInput;
                this.ToInput = dtaObj.ToInput;
                this.FromNumber = dtaObj.FromNumber;
                this.ToNumber = dtaObj.ToNumber;

                // Input falls back to FromInput when the stored input is null, so range-only
                // fields still show text in the captions.
                if (dtaObj.Input != null)
                {
                    this.Input = dtaObj.Input;
                }
                else
                {
                    this.Input = dtaObj.FromInput;
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Saves to data object.
        /// </summary>
        /// <param name="dtaObj">The dta obj.</param>
        protected internal override void SaveToDataObject(EstateDet dtaObj)
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Typed wrapper over the base sibling; the cast throws if the sibling is not an estate
        /// detail.
        /// </summary>
        public new DSEstateDet PrevSibling()
        {
            return (DSEstateDet)base.PrevSibling();
        }

        public new DSEstateDet NextSibling()
        {
            return (DSEstateDet)base.NextSibling();
        }

    }
}
