using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.Enum;
using BelteRel.DataObjects.ProcessControl;

namespace BelteRel.DAL.Dao
{
    /// <summary>
    ///     Interface for the data access object of ActiveProcess
    /// </summary>
    public interface IBusinessProcessActiveDao : IGenericDao<BusinessProcessActive>
    {
        /// <summary>
        ///     Returns all BusinessProcessActive with the given state
        /// </summary>
        /// <param name="state">state of the process</param>
        /// <returns>all BusinessProcessActive with the given state</returns>
        List<BusinessProcessActive> GetAllByState(ActiveProcessState state);

        /// <summary>
        ///     Returns all BusinessProcessActive with the given BusinessProcess and state state not processed or waiting
        /// </summary>
        /// <param name="businessProcessDsn">the dsn of the BusinessProcess of the searched BusinessProcessActive</param>
        /// <param name="currentUserDsn">dsn of the current user</param>
        /// <returns>all BusinessProcessActive with the given BusinessProcess and state state not processed or waiting</returns>
        List<BusinessProcessActive> GetAllByBusinessProcessAndNotProcessed(Guid businessProcessDsn, Guid currentUserDsn);

        /// <summary>
        ///     Returns all BusinessProcessActive with the given BusinessProcess and state
        /// </summary>
        /// <param name="businessProcessDsn">the dsn of the BusinessProcess of the searched BusinessProcessActive</param>
        /// <param name="state">the state of the searched BusinessProcessActive</param>
        /// <param name="currentUserDsn">dsn of the current user</param>
        /// <returns>all BusinessProcessActive with the given BusinessProcess and state</returns>
        List<BusinessProcessActive> GetAllByBusinessProcessAndState(Guid businessProcessDsn, ActiveProcessState state, Guid currentUserDsn);

        /// <summary>
        ///     Returns all BusinessProcessActive with the given BusinessProcess and state state not processed or waiting
        ///     and the end date is earlier than the current date
        /// </summary>
        /// <param name="businessProcessDsn">the dsn of the BusinessProcess of the searched BusinessProcessActive</param>
        /// <param name="currentUserDsn">dsn of the current user</param>
        /// <returns>
        ///     all BusinessProcessActive with the given BusinessProcess and state state not processed or waiting
        ///     and the end date is earlier than the current date
        /// </returns>
        List<BusinessProcessActive> GetAllByBusinessProcessAndOverdue(Guid businessProcessDsn, Guid currentUserDsn);

        /// <summary>
        ///     Returns all active processes found in table BusinessProcessActive that contain the processDsn
        /// </summary>
        /// <param name="businessProcessDsn"></param>
        /// <returns></returns>
        List<BusinessProcessActive> GetAllActiveProcessesByBusinessProcess(Guid businessProcessDsn);

        /// <summary>
        ///     Returns all BusinessProcessActive with the given estate and state state not processed or waiting
        /// </summary>
        /// <param name="estateDsn">the dsn of the estate of the searched BusinessProcessActive</param>
        /// <param name="currentUserDsn">dsn of the current user</param>
        /// <returns>all BusinessProcessActive with the given estate and state state not processed or waiting</returns>
        List<BusinessProcessActive> GetAllByEstateAndNotProcessed(Guid estateDsn, Guid currentUserDsn);

        /// <summary>
        ///     Returns all BusinessProcessActive with the given estate and state of the BusinessProcessActive
        /// </summary>
        /// <param name="estateDsn">the dsn of the estate of the searched BusinessProcessActive</param>
        /// <param name="state">the state of the searched BusinessProcessActive</param>
        /// <param name="currentUserDsn">dsn of the current user</param>
        /// <returns>all BusinessProcessActive with the given estate and state state</returns>
        List<BusinessProcessActive> GetAllByEstateAndState(Guid estateDsn, ActiveProcessState state, Guid currentUserDsn);
    }
}
