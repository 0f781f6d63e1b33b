// Stand-in for the Pandora SDK: the component through which a Pandora panel shows a picture by path, with
// a fallback picture. Nothing is drawn here; the paths it was given are kept.
using UnityEngine;

namespace com.tencent.pandora
{
    public class UIIconTexturePartner : MonoBehaviour
    {
        public string texturePath;

        public string defaultTexturePath;

        public void ApplyTexture(string texturePath, string defaultTexturePath)
        {
            this.texturePath = texturePath;
            this.defaultTexturePath = defaultTexturePath;
        }
    }
}
