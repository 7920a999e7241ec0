namespace BelteRel.Solution.Classic.Common.Model
{
    /// <summary>
    /// Ids and lists of the import file that this library only creates; the fuller forms are in
    /// the data import (PrileLix.Model).
    /// </summary>
    public class AddressId
    {
        public string Dsn;
        public string Extern;
    }

    public class ActivityId
    {
    }

    public class EnquiryId
    {
    }

    public class Estate
    {
    }

    public class Projects
    {
    }
}
