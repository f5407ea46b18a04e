using Save_Manager.model;

namespace Save_Manager.controls
{
    /// <summary>
    /// Passes the control together with the PS3GameFile it shows.
    /// </summary>
    public delegate void PS3WorldAction(PS3WorldUI worldUI, PS3GameFile ps3Save);

}
