/*
 * Shows one top member as its data's text, for a DataResource id: value.
 */
using UnityEngine.UI;

namespace CyreLor.UI
{
    /// <summary>
    /// One member of a top.
    /// </summary>
    public class ItemTop : UIItem
    {
        private Data data;

        public override void Set(params object[] parameters)
        {
            // Without a Data parameter, data stays null and UpdateInfo throws.
            data = parameters.Get<Data>();
            UpdateInfo();
        }

        public void UpdateInfo() => GetComponent<Text>().text = data.ToString();

        public void DestroySelf() => Destroy(gameObject);
    }
}
