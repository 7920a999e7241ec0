using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.ProcessControl;

namespace BelteRel.DAL.Dao
{
    /// <summary>
    ///     Interface for the data access object of ActiveProcessStep
    /// </summary>
    public interface IBusinessProcessStepActiveDao : IGenericDao<BusinessProcessStepActive>
    {
        /// <summary>
        ///     Returns all BusinessProcessStepActive of the given BusinessProcessActive
        /// </summary>
        /// <param name="businessProcessActiveDsn">the dsn of the BusinessProcessActive of the searched BusinessProcessStepActive</param>
        /// <returns>all BusinessProcessStepActive of the given BusinessProcessActive</returns>
        List<BusinessProcessStepActive> GetAllByBusinessProcessActive(Guid businessProcessActiveDsn);

        /// <summary>
        ///     Returns all BusinessProcessStepActive of the given BusinessProcessDsn where
        ///     the user is assigned to the steps (via the right first) and the
        ///     due date is earlier than the current date
        /// </summary>
        /// <param name="businessProcessDsn">the dsn of the BusinessProcess of the searched BusinessProcessStepActive</param>
        /// <param name="currentUserDsn">dsn of the current user</param>
        /// <returns>
        ///     all BusinessProcessStepActive of the given BusinessProcessDsn where the user is assigned to the steps
        ///     and the due date is earlier than the current date
        /// </returns>
        List<BusinessProcessStepActive> GetAllByBusinessProcessAndOverdue(Guid businessProcessDsn, Guid currentUserDsn);

        /// <summary>
        ///     Returns all active steps of the given estate
        /// </summary>
        /// <param name="estateDsn">the dsn of the Estate of the searched BusinessProcessStepActive</param>
        /// <returns>all active steps of the given estate</returns>
        List<BusinessProcessStepActive> GetAllByEstate(Guid estateDsn);

        /// <summary>
        ///     Returns all active steps of the given estate
        ///     where the user is assigned to the steps (via the right first) and the
        ///     due date is earlier than the current date
        /// </summary>
        /// <param name="estateDsn">the dsn of the Estate of the searched BusinessProcessStepActive</param>
        /// <param name="currentUserDsn">dsn of the current user</param>
        /// <returns>all active steps of the given estate</returns>
        List<BusinessProcessStepActive> GetAllByEstateAndOverdue(Guid estateDsn, Guid currentUserDsn);
    }
}
