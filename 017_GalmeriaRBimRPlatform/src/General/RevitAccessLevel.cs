namespace Galmeria.RBim.RPlatform.General {
    
    /// <summary>
    /// Schema access levels, from public to vendor-only to application-only.
    /// </summary>
    public enum RevitAccessLevel {
        /// <summary>
        /// None API client (any client, regardless of vendor id or application id) can have this access level for the method.
        /// </summary>
        Public = 0,
        /// <summary>
        /// The active vendor id serves as a unique identifier for the API client. An API client can use the Vendor method only if its vendor id matches the active vendor id.
        /// </summary>
        Vendor,
        /// <summary>
        /// The specific application that requested this schema is known to the data exchange maintainer. An API client can use the Application method only if its application id matches the active application id.
        /// </summary>
        Application,
    }
}
