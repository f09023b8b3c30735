/*
 * Shows one mission log row bound to a breakdown. SetItem takes a snapshot of the breakdown's
 * fixed and revealed flags, colours the text by severity and starts the row hidden. Update polls
 * the breakdown every frame. It plays a sound on the change to revealed and on the change to
 * fixed, shows the description once the breakdown is revealed, and shows the icon once it is
 * fixed.
 */
using DalneRia.UI;
using UnityEngine;

public class MissionLogItem : MonoBehaviour
{
    private const string ObjectiveHiddenKey = "OBJECTIVE_HIDDEN";

    public Color mainObjectiveColor;
    public Color bonusObjectiveColor;
    public LocalizedLabel objective;
    public UISprite icon;

    private DalneRia.Core.Breakdown _breakdown;
    private bool _isFixed;
    private bool _isRevealed;

    private void Awake()
    {

    }

    public void SetItem(DalneRia.Core.Breakdown breakdown)
    {
        _breakdown = breakdown;
        // Because the snapshot is taken here, a breakdown that is already fixed or revealed when
        // the row is created plays no sound for that state.
        _isFixed = _breakdown.IsFixed;
        _isRevealed = _breakdown.IsRevealed;

        // Minor breakdowns get the bonus colour; Major and any other severity get the main colour.
        switch (_breakdown.Severity)
        {
            case DalneRia.Core.Breakdown.SeverityLevel.Minor:
                objective.Label.color = bonusObjectiveColor;
                break;
            case DalneRia.Core.Breakdown.SeverityLevel.Major:
                objective.Label.color = mainObjectiveColor;
                break;
            default:
                objective.Label.color = mainObjectiveColor;
                break;
        }

        // The row always starts with the hidden key and no icon; the first Update replaces both if
        // the breakdown is already revealed or fixed.
        objective.Text = ObjectiveHiddenKey;
        icon.alpha = 0;
    }

    private void Update()
    {
        // True only when the breakdown has changed from not revealed to revealed since the last
        // snapshot, so the sound plays once per change.
        if (_breakdown.IsRevealed && _isRevealed != _breakdown.IsRevealed)
        {
            MonoSingleton<MusicManager>.Instance.PlayUISound(MusicManager.Sound.NewDistrict);
            _isRevealed = _breakdown.IsRevealed;
        }

        if (_breakdown.IsFixed && _isFixed != _breakdown.IsFixed)
        {
            MonoSingleton<MusicManager>.Instance.PlayUISound(MusicManager.Sound.OpenDistrict);
            _isFixed = _breakdown.IsFixed;
        }

        icon.alpha = _breakdown.IsFixed ? 1 : 0;
        objective.Text = _breakdown.IsRevealed ? _breakdown.DescriptionKey : ObjectiveHiddenKey;
    }
}
