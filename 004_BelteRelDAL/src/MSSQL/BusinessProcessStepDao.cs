/*
 * Maps business process steps between the BusinessProcessStep table and BusinessProcessStep
 * objects on top of GenericDao, which relies on the overridden table name, command builders and
 * row mappers. Reading by id loads the step row through the base class. It then fills attachments,
 * Word templates, parent step DSNs and characteristics from three link tables over one open
 * connection, using CharacteristicDao to map the characteristic rows. Saving runs inside one
 * transaction that is begun before base.Save stores the steps. For each saved step, its link rows
 * are deleted and rebuilt from the object's lists, and all new link rows are inserted at the end
 * before the commit. Any exception rolls the transaction back and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using BelteRel.DataObjects;
using BelteRel.DataObjects.Enum;
using BelteRel.DataObjects.ProcessControl;
using BelteRel.DAL.Dao;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.MSSQL
{
    /// <summary>
    /// Each instance works through the TransactionManager passed in, which supplies connections,
    /// transactions and the current user's DSN written into the audit columns.
    /// </summary>
    internal class BusinessProcessStepDao : GenericDao<BusinessProcessStep>
    {
        internal BusinessProcessStepDao(TransactionManager transactionManager)
            : base(transactionManager)
        {

        }

        internal override string GetTableName()
        {
            return "BusinessProcessStep";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            // The parameter is typed UniqueIdentifier, so the Guid is bound directly rather than
            // formatted into the SQL text.
            SqlCommand commandGetById = new SqlCommand("SELECT * FROM BusinessProcessStep WHERE dsn=@DSN ORDER BY dsn");
            commandGetById.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            commandGetById.Parameters["DSN"].Value = dsn;
            return commandGetById;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            // Ordering by BusinessProcess_DSN first keeps the steps of one business process next
            // to each other, with DSN as the tie-breaker.
            DbCommand commandGetAll = new SqlCommand("SELECT * FROM BusinessProcessStep ORDER BY BusinessProcess_DSN, DSN");
            return commandGetAll;

        }

        /// <summary>
        /// The dataObject argument is not filled; a new BusinessProcessStep is built and returned,
        /// so callers must use the return value. The attachment, template, parent and
        /// characteristic lists are not read here; only GetById fills them.
        /// </summary>
        internal override BusinessProcessStep MapToDataObject(DataRow row, BusinessProcessStep dataObject)
        {
            BusinessProcessStep businessProcessStep = new BusinessProcessStep();
            businessProcessStep.DSN = DataMapper.MapToGuid(row["DSN"]);
            businessProcessStep.BusinessProcessDSN = DataMapper.MapToGuid(row["BusinessProcess_DSN"]);
            businessProcessStep.ActivityTypeDSN = DataMapper.MapToGuid(row["ActivityType_DSN"]);
            businessProcessStep.ActivitySubject = DataMapper.MapToString(row["ActivitySubject"]);
            businessProcessStep.ActivityKeyword = DataMapper.MapToString(row["ActivityKeyword"]);
            businessProcessStep.ActivityNote = DataMapper.MapToString(row["ActivityNote"]);
            // The column names differ from the property names here: Comment holds StepDescription,
            // and further down HtmlTemplateFileName holds ActivityHtmlTemplate.
            businessProcessStep.StepDescription = DataMapper.MapToString(row["Comment"]);
            businessProcessStep.ShowInTodoListInSeconds = DataMapper.MapToLong(row["ShowInTodoListInSec"]);
            businessProcessStep.CharacteristicPlaceholder = DataMapper.MapToString(row["CharacteristicPlaceholder"]);
            businessProcessStep.MustBeDoneInSeconds = DataMapper.MapToLong(row["MustBeDoneInSec"]);
            businessProcessStep.DoneMessage = DataMapper.MapToString(row["DoneMessage"]);
            businessProcessStep.ActivityHtmlTemplate = DataMapper.MapToString(row["HtmlTemplateFileName"]);
            businessProcessStep.Address1LinkPlaceholder = DataMapper.MapToString(row["Address1LinkPlaceholder"]);
            businessProcessStep.Address2LinkPlaceholder = DataMapper.MapToString(row["Address2LinkPlaceholder"]);
            // Touch and ÄN_Ben_DSN hold the last change and its user, while Angelegt and
            // NEU_Ben_DSN hold the creation, as MapToDatabase writes them.
            businessProcessStep.Modified = DataMapper.MapToDateTime(row["Touch"], DateTime.MinValue);
            businessProcessStep.Modifier_DSN = DataMapper.MapToGuid(row["ÄN_Ben_DSN"]);
            businessProcessStep.Owned = DataMapper.MapToDateTime(row["Angelegt"], DateTime.MinValue);
            businessProcessStep.Owner_DSN = DataMapper.MapToGuid(row["NEU_Ben_DSN"]);
            // StepType is stored as an int. Enum.ToObject does not reject numbers without a named
            // member, so such a number becomes an unnamed StepType value instead of throwing.
            businessProcessStep.StepType = (StepType)Enum.ToObject(typeof(StepType), DataMapper.MapToInt(row["StepType"]));
            businessProcessStep.SetDateFromTodayInXSeconds = DataMapper.MapToLong(row["SetDateFromTodayInXSec"]);
            return businessProcessStep;
        }

        /// <summary>
        /// Every save stamps Modified with the local time and records the current user as the
        /// modifier, even when no other field changed.
        /// </summary>
        internal override void MapToDatabase(BusinessProcessStep dataObject, DataRow row)
        {
            dataObject.Modified = DateTime.Now;
            row["Touch"] = DataMapper.Map(dataObject.Modified);
            row["ÄN_Ben_DSN"] = DataMapper.Map(_transactionManager.CurrentUserDSN);
            // The creation branch runs only when the row's Dsn differs from the object's DSN. In
            // that case an object without a key is given a new Guid, so after saving
            // dataObject.DSN holds the key written to the row, and the creation time and user are
            // set once.
            Guid mapDsn = DataMapper.MapToGuid(row["Dsn"]);
            if (!mapDsn.Equals(dataObject.DSN))
            {
                if (dataObject.DSN == Guid.Empty)
                {
                    dataObject.DSN = Guid.NewGuid();
                }
                row["Dsn"] = DataMapper.Map(dataObject.DSN);
                row["Angelegt"] = DataMapper.Map(dataObject.Modified);
                row["NEU_Ben_DSN"] = DataMapper.Map(_transactionManager.CurrentUserDSN);
            }
            row["BusinessProcess_DSN"] = DataMapper.Map(dataObject.BusinessProcessDSN);
            row["ActivityType_DSN"] = DataMapper.Map(dataObject.ActivityTypeDSN);
            // Most text columns pass a length to DataMapper.Map (250, 50, 4000, 1000, 400, 100),
            // while Comment is mapped without one.
            row["ActivitySubject"] = DataMapper.Map(dataObject.ActivitySubject, 250);
            row["ActivityKeyword"] = DataMapper.Map(dataObject.ActivityKeyword, 50);
            row["ActivityNote"] = DataMapper.Map(dataObject.ActivityNote, 4000);
            row["Comment"] = DataMapper.Map(dataObject.StepDescription);
            row["ShowInTodoListInSec"] = DataMapper.Map(dataObject.ShowInTodoListInSeconds);
            row["CharacteristicPlaceholder"] = DataMapper.Map(dataObject.CharacteristicPlaceholder, 4000);
            row["MustBeDoneInSec"] = DataMapper.Map(dataObject.MustBeDoneInSeconds);
            row["DoneMessage"] = DataMapper.Map(dataObject.DoneMessage, 1000);
            row["HtmlTemplateFileName"] = DataMapper.Map(dataObject.ActivityHtmlTemplate, 400);
            row["Address1LinkPlaceholder"] = DataMapper.Map(dataObject.Address1LinkPlaceholder, 100);
            row["Address2LinkPlaceholder"] = DataMapper.Map(dataObject.Address2LinkPlaceholder, 100);
            // The enum is written as its int value, which matches the read in MapToDataObject.
            row["StepType"] = DataMapper.Map((int)dataObject.StepType);
            row["SetDateFromTodayInXSec"] = DataMapper.Map(dataObject.SetDateFromTodayInXSeconds);
        }

        /// <summary>
        /// Extends the generic lookup: after the step row is mapped, the attachments, parent steps
        /// and characteristics are added to the returned object's lists.
        /// </summary>
        public override BusinessProcessStep GetById(Guid dsn)
        {
                BusinessProcessStep businessProcessStep = base.GetById(dsn);
                // A step whose DSN is empty is returned as it is, and the link tables are not
                // queried.
                if (businessProcessStep.DSN == Guid.Empty)
                    return businessProcessStep;

                // One connection serves all three queries. The finally block closes it even when a
                // query or a mapping throws.
                SqlConnection connection = _transactionManager.GetOpenConnection();
                try
                {
                    // Ordering by FileName keeps both the attachment list and the Word template
                    // list in file-name order.
                    string sql = "SELECT * FROM BusinessProcessStepAttachment WHERE BusinessProcessSteps_DSN = @ProcessStepDSN Order By FileName";
                    SqlCommand command = new SqlCommand(sql);
                    command.Parameters.Clear();
                    command.Parameters.Add("ProcessStepDSN", SqlDbType.UniqueIdentifier);
                    command.Parameters["ProcessStepDSN"].Value = businessProcessStep.DSN;
                    DataTable attachmentPaths = DataManager.FillDataTable(command, connection);
                    foreach (DataRow path in attachmentPaths.Rows)
                    {
                        BusinessProcessStepAttachment attachment = new BusinessProcessStepAttachment();
                        attachment.DSN = DataMapper.MapToGuid(path["DSN"]);
                        attachment.AttachmentFileName = DataMapper.MapToString(path["FileName"]);
                        // Only the Attachment type goes to Attachments. Every other stored
                        // type is treated as a Word template.
                        if (DataMapper.MapToInt(path["Type"]) == (int)BusinessProcessStepAttachmentType.Attachment)
                        {
                            businessProcessStep.Attachments.Add(attachment);
                        }
                        else
                        {
                            businessProcessStep.WordTemplates.Add(attachment);
                        }
                    }

                    // Parent steps are kept only as DSNs; the parent step objects are not loaded.
                    sql = "SELECT ParentBusinessProcessStep_DSN FROM BusinessProcessStepParent WHERE BusinessProcessStep_DSN = @ProcessStepDSN";
                    command = new SqlCommand(sql);
                    command.Parameters.Clear();
                    command.Parameters.Add("ProcessStepDSN", SqlDbType.UniqueIdentifier);
                    command.Parameters["ProcessStepDSN"].Value = businessProcessStep.DSN;
                    DataTable parentStepDsnTable = DataManager.FillDataTable(command, connection);
                    foreach (DataRow parentStepDsnRow in parentStepDsnTable.Rows)
                    {
                        businessProcessStep.ParentSteps.Add(DataMapper.MapToGuid(parentStepDsnRow["ParentBusinessProcessStep_DSN"]));
                    }

                    // The join returns full MKM rows for the characteristics linked through
                    // BusinessProcessStepMKM, ordered by the name column, so CharacteristicDao can
                    // map them with its usual column set.
                    sql = @"SELECT MKM.* from MKM inner Join BusinessProcessStepMKM on MKM.DSN = BusinessProcessStepMKM.MKM_DSN WHERE BusinessProcessStepMKM.LINK_DSN=@ProcessStepDSN Order By MERKMAL";
                    command = new SqlCommand(sql);
                    command.Parameters.Add("ProcessStepDSN", SqlDbType.UniqueIdentifier);
                    command.Parameters["ProcessStepDSN"].Value = businessProcessStep.DSN;
                    DataTable characteristics = DataManager.FillDataTable(command, connection);
                    // The helper DAO shares this transaction manager and is used here only for its
                    // row mapping.
                    CharacteristicDao characteristicDao = new CharacteristicDao(_transactionManager);
                    Characteristic characteristic;
                    foreach (DataRow row in characteristics.Rows)
                    {
                        // CharacteristicDao.MapToDataObject fills the object it is given, so a new
                        // instance per row keeps the list entries separate.
                        characteristic = new Characteristic();
                        characteristic = (Characteristic)characteristicDao.MapToDataObject(row, characteristic);
                        businessProcessStep.ProcessStepCharacteristics.Add(characteristic);
                    }
                }
                finally
                {
                    _transactionManager.CloseConnection(connection);
                }
                return businessProcessStep;
        }

        /// <summary>
        /// Saves the business process steps. This method uses a transaction
        /// </summary>
        /// <param name="entities">The business process steps.</param>
        /// <returns>
        /// The saved business process steps
        /// </returns>
        public override List<BusinessProcessStep> Save(List<BusinessProcessStep> entities)
        {
            List<BusinessProcessStep> processSteps;
            // The returned id is needed to commit or roll back. The link-table deletes and inserts
            // below run through _transactionManager inside this transaction.
            int transactionId = _transactionManager.BeginTransaction();
            try
            {
                // At the beginning save all process steps

                processSteps = base.Save(entities);

                // now add all attachments, characteristics and parent steps

                DataTable attachmentTable = DataManager.GetEmptyTable("BusinessProcessStepAttachment", _transactionManager);
                // The empty tables provide the column layouts. Rows for all steps collect in them
                // and are inserted once, after every delete has run.
                DataTable characteristicTable = DataManager.GetEmptyTable("BusinessProcessStepMKM", _transactionManager);
                DataTable preconditionsTable = DataManager.GetEmptyTable("BusinessProcessStepParent", _transactionManager);
                // Iterates the list returned by base.Save, whose DSNs are the keys the link rows
                // must reference.
                foreach (BusinessProcessStep processStep in processSteps)
                {
                    // delete old datarows in attachment-, mkm- and parent table

                    SqlCommand deleteCommand = new SqlCommand("DELETE BusinessProcessStepAttachment WHERE BusinessProcessSteps_DSN=@ProcessStepDSN");
                    // One command is reused for all three deletes; only CommandText changes, and
                    // the ProcessStepDSN parameter stays bound. Because every link row is deleted
                    // and then recreated, the object's lists replace what was stored, and an empty
                    // list removes every link of that kind.
                    deleteCommand.Parameters.Add("ProcessStepDSN", SqlDbType.UniqueIdentifier);
                    deleteCommand.Parameters["ProcessStepDSN"].Value = processStep.DSN;
                    DataManager.ExecuteNonQuery(deleteCommand, _transactionManager);

                    deleteCommand.CommandText = "DELETE BusinessProcessStepMKM WHERE LINK_DSN=@ProcessStepDSN";
                    DataManager.ExecuteNonQuery(deleteCommand, _transactionManager);

                    deleteCommand.CommandText = "DELETE BusinessProcessStepParent WHERE BusinessProcessStep_DSN=@ProcessStepDSN";
                    DataManager.ExecuteNonQuery(deleteCommand, _transactionManager);

                    // now create the current datarows

                    DataRow newRow;
                    foreach (BusinessProcessStepAttachment attachment in processStep.Attachments)
                    {
                        newRow = attachmentTable.NewRow();
                        // Every save gives each attachment a new DSN and overwrites the one the
                        // object held.
                        attachment.DSN = Guid.NewGuid();
                        newRow["DSN"] = DataMapper.Map(attachment.DSN);
                        newRow["BusinessProcessSteps_DSN"] = DataMapper.Map(processStep.DSN);
                        newRow["FileName"] = DataMapper.Map(attachment.AttachmentFileName);
                        // For an int-based enum, GetHashCode yields its numeric value. That value
                        // is the one GetById compares against to sort rows into Attachments or
                        // WordTemplates.
                        newRow["Type"] = DataMapper.Map(BusinessProcessStepAttachmentType.Attachment.GetHashCode());
                        attachmentTable.Rows.Add(newRow);
                    }

                    foreach (BusinessProcessStepAttachment attachment in processStep.WordTemplates)
                    {
                        newRow = attachmentTable.NewRow();
                        attachment.DSN = Guid.NewGuid();
                        newRow["DSN"] = DataMapper.Map(attachment.DSN);
                        newRow["BusinessProcessSteps_DSN"] = DataMapper.Map(processStep.DSN);
                        newRow["FileName"] = DataMapper.Map(attachment.AttachmentFileName);
                        newRow["Type"] = DataMapper.Map(BusinessProcessStepAttachmentType.WordTemplate.GetHashCode()); ;
                        attachmentTable.Rows.Add(newRow);
                    }

                    foreach (Characteristic characteristic in processStep.ProcessStepCharacteristics)
                    {
                        newRow = characteristicTable.NewRow();
                        // The link row gets its own new key and references the characteristic by
                        // its existing DSN. The characteristic itself is not saved here.
                        newRow["DSN"] = DataMapper.Map(Guid.NewGuid());
                        newRow["LINK_DSN"] = DataMapper.Map(processStep.DSN);
                        newRow["MKM_DSN"] = DataMapper.Map(characteristic.DSN);
                        characteristicTable.Rows.Add(newRow);
                    }

                    foreach (Guid parentProcessStepDSN in processStep.ParentSteps)
                    {
                        newRow = preconditionsTable.NewRow();
                        // Parent rows set only the two step DSNs.
                        newRow["ParentBusinessProcessStep_DSN"] = DataMapper.Map(parentProcessStepDSN);
                        newRow["BusinessProcessStep_DSN"] = DataMapper.Map(processStep.DSN);
                        preconditionsTable.Rows.Add(newRow);
                    }
                }

                // Insert all attachments, characteristics and parent steps

                DataManager.InsertDataTable(attachmentTable, _transactionManager);
                // The inserts run after every step's deletes, so a link row written for one step
                // is not removed while a later step is processed.
                DataManager.InsertDataTable(characteristicTable, _transactionManager);
                DataManager.InsertDataTable(preconditionsTable, _transactionManager);
                _transactionManager.CommitTransaction(transactionId);
            }
            catch (Exception)
            {
                // The bare throw keeps the original exception and its stack trace after the
                // rollback.
                _transactionManager.RollbackTransaction(transactionId);
                throw;
            }

            return processSteps;
        }
    }   
}
