namespace ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints
{
    /// <summary>
    /// The access-point database components: the core database and the five regional databases.
    /// None marks the end of an update.
    /// </summary>
    public enum UpdateComponentType
    {
        None,
        AP,
        CoreDB,
        EMEA,
        NA,
        PRC,
        SA
    }
}
