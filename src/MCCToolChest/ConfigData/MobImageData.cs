using System.Drawing;

namespace MCCToolChest.ConfigData
{
    /// <summary>
    /// One portrait of a mob: its name, its row in the portrait sheet and the image cut from it.
    /// </summary>
    public class MobImageData
    {
        public MobImageData(string name, int imageId)
        {
            Name = name;
            ImageId = imageId;
        }

        public string Name { get; private set; }

        public int ImageId { get; private set; }

        public Image Image { get; set; }
    }
}
