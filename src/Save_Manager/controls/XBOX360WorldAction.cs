using X360.STFS;

namespace Save_Manager.controls
{
    /// <summary>
    /// Passes the control together with the X360 STFSPackage it shows.
    /// </summary>
    public delegate void XBOX360WorldAction(XBox360PackageUI packageUI, STFSPackage package);

}
