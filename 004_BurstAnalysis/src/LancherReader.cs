/*
 * Loads shared launcher settings by deserializing an XML file from a folder beside this
 * application's per-user data folder. Call SetParamFromXmlFile before reading CommonAppSetting,
 * which is null until then.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Burst_Analysis
{
    class LancherReader
    {
        public const string APP_SETTINGS_FOLDER_NAME = "Mobius Offline Toolkit Launcher";
        public const string APP_SETTINGS_FILE_NAME = "AppSettings.xml";

        private CommonAppSettings _commonAppSetting;
        public CommonAppSettings CommonAppSetting
        {
            get { return _commonAppSetting; }
        }

        public void SetParamFromXmlFile()
        {
            _commonAppSetting = new CommonAppSettings();
            // Removing the last two folders from the user data path climbs out of this product's
            // own folder, so the lookup lands in a sibling folder.
            string path = GetParentDirectory(Application.UserAppDataPath, 2);
            path = Path.Combine(path, APP_SETTINGS_FOLDER_NAME, APP_SETTINGS_FILE_NAME);
            // A missing file leaves the default instance created above in place.
            if (!File.Exists(path)) { return; }
            XmlSerializer serializer = new XmlSerializer(typeof(CommonAppSettings));
            using (FileStream xmlFile = new FileStream(path, FileMode.Open))
            {
                this._commonAppSetting = (CommonAppSettings)serializer.Deserialize(xmlFile);
            }
        }

        private string GetParentDirectory(string path, int level)
        {
            string ret = path;
            for (int i = 0; i < level; i++)
            {
                ret = Path.GetDirectoryName(ret);
            }
            return ret;
        }
    }
}
