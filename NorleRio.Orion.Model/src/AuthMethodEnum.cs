namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Authorization of a web API data source, stored by name in its "auth_method" property. The
    /// order is the order of the items of the connection form's authorization list.
    /// </summary>
    public enum AuthMethodEnum
    {
        None = 0,
        OAuth2 = 1
    }
}
