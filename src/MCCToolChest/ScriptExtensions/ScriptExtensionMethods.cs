namespace MCCToolChest.ScriptExtensions
{
    /// <summary>
    /// The object the replace formulas see under the name "methods".
    /// </summary>
    public class ScriptExtensionMethods
    {
    }
}
