using Galletor.Hunter.Framework.Common;

namespace Galletor.Hunter.Model.Systemsetting
{
    /// <summary>
    /// The player's settings: sound, effects and which qualities auto-smelt takes.
    /// </summary>
    public class SystemSettingModel : Singleton<SystemSettingModel>
    {
        public bool musicSwitch = true;
        public bool effectSwitch = true;
        public bool effectImgSwitch = true;
        public bool autoSmeltSwitch;
        public bool autoSmeltWhiteSwith;
        public bool autoSmeltGreenSwith;
        public bool autoSmeltBlueSwith;
        public bool autoSmeltPurpleSwith;
    }
}
