using Save_Manager.model;

namespace Save_Manager.controls
{
    /// <summary>
    /// Passes the control together with the WiiUGameFile that WiiUFileWorker built.
    /// </summary>
    public delegate void WiiUWorldAction(WiiUWorldUI worldUI, WiiUGameFile wiiuSave);

}
