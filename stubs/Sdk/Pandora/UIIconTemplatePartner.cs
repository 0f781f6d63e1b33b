// Stand-in for the Pandora SDK: the component through which a Pandora panel asks for an item icon. The
// icon is a copy of templateGameObject placed under this object; the goods string and flag are kept.
using UnityEngine;

namespace com.tencent.pandora
{
    public class UIIconTemplatePartner : MonoBehaviour
    {
        public string goodStr;

        public int isNeed;

        public GameObject templateGameObject;

        private GameObject m_Icon;

        public void GenerateIconTemplate(string goodStr, int isNeed)
        {
            this.goodStr = goodStr;
            this.isNeed = isNeed;
            ClearIconTemplate();
            if (templateGameObject != null)
            {
                m_Icon = (GameObject)Object.Instantiate(templateGameObject, transform);
                m_Icon.SetActive(true);
            }
        }

        public void ClearIconTemplate()
        {
            if (m_Icon != null)
            {
                Object.Destroy(m_Icon);
                m_Icon = null;
            }
        }
    }
}
