using DalneRia.UI;

namespace CALRILIO
{
    /// <summary>
    /// Shows and hides the scene's one tooltip.
    /// </summary>
    public class TooltipManager : MonoSingleton<TooltipManager>
    {
        /// <summary>
        /// Seconds the pointer rests on an object before its tooltip shows.
        /// </summary>
        public float tooltipDelay = 0.5f;

        public Tooltip tooltip;

        public Tooltip Tooltip
        {
            get { return tooltip; }
        }

        /// <summary>
        /// Belongs to its scene, like the tooltip it shows: each scene has its own.
        /// </summary>
        protected override void Start()
        {
            DontDestroy = false;
            base.Start();
        }

        public void ShowTooltip(string text)
        {
            tooltip.Text = text;
            tooltip.Show();
        }

        public void HideTooltip()
        {
            tooltip.Hide();
        }
    }
}
