/*
 * Shows one page of the UI. Each window subscribes to the UI hub in Awake and starts hidden. It
 * then shows itself on a SetPage naming its own page, or closes on any other page, and hands the
 * SetPage parameters to AfterShow for subclasses.
 */
using UnityEngine;

namespace CyreLor.UI
{
    /// <summary>
    /// Shown when the UI hub sets its page, hidden on another page or Close.
    /// </summary>
    public class Window : UIBase, ISubscriber
    {
        [SerializeField] private Page page;
        public string Description { get => name; set => name = value; }

        protected virtual void Awake()
        {
            StaticType.UI.AddSubscriber(this);
            gameObject.SetActive(false);
        }

        public void Reaction(Message type, params object[] parameters)
        {
            if (type != Message.SetPage) return;
            if (parameters.Get<Page>() != page)
            {
                // Close runs for every other page, so AfterHide fires even when the window was
                // already hidden.
                Close();
                return;
            }
            gameObject.SetActive(true);
            AfterShow(parameters);
        }

        public void Close()
        {
            gameObject.SetActive(false);
            AfterHide();
        }

        protected virtual void AfterShow(params object[] parameters) { }

        protected virtual void AfterHide(params object[] parameters) { }
    }
}
