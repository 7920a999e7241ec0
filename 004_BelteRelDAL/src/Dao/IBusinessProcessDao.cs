using System;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.ProcessControl;

namespace BelteRel.DAL.Dao
{
    /// <summary>
    ///     Interface for the data access object of BusinessProcess
    /// </summary>
    public interface IBusinessProcessDao : IGenericDao<BusinessProcess>
    {
        /// <summary>
        ///     Returns the process step with the given dsn
        /// </summary>
        /// <param name="businessProcessStepDsn">dsn of the searched process step</param>
        /// <returns> the process step with the given dsn</returns>
        BusinessProcessStep GetBusinessProcessStepByDsn(Guid businessProcessStepDsn);
    }
}
