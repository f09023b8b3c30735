/*
 * Builds a scrolling credits list each time the object is enabled and tears it down when it is
 * disabled. OnEnable adds a game-title headline, then two blocks of sections read from the Credits
 * localization sheet. Each section is a title label followed by one label per matching name key,
 * and every label carries a numeric name prefix. A looping linear HOTween then moves the contents
 * from 600 below the origin to 600 beyond their stacked height.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class Credits : MonoBehaviour
{
    private const string FragmentTitleKey = "CREDITS_FRAGMENT";
    private const string AlsanixTitleKey    = "CREDITS_RONDOMEDIA";
    private const string Sheet = "Credits";

    public GameObject headlinePrefab;
    public GameObject titlePrefab;
    public GameObject namePrefab;

    public UIWidget scrollContents;
    private UIGrid _scrollGrid;

    public float speed = 2;

    private readonly string[] _fragmentKeys = new[]
    {
        "CREDITS_PRODUCER",
        "CREDITS_PROJECTMANAGER",
        "CREDITS_DESIGNER",
        "CREDITS_ADDITIONALDESIGN",
        "CREDITS_LEADPROGRAMMER",
        "CREDITS_PROGRAMMERS",
        "CREDITS_LEADARTIST",
        "CREDITS_ARTISTS",
        "CREDITS_ANIMATOR",
        "CREDITS_TRAILER",
        "CREDITS_MUSIC",
		"CREDITS_RAS_CONVERSION",
        "CREDITS_QA",
		"CREDITS_CEO",
        "CREDITS_STUDIO_TD",
        "CREDITS_STUDIO_CD",
        "CREDITS_SPECIALTHANKS"
    };

    private readonly string[] _alsanixKeys = new[]
    {
        "CREDITS_EXECUTIVEDIRECTOR",
        "CREDITS_HEADOFPRODUCTMANAGEMENT",
        "CREDITS_HEADOFMARKETING",
        "CREDITS_PRODUCTMANAGEMENT",
        "CREDITS_GAMEDESIGNCONSULTANT",
        "CREDITS_PRMARKETING",
        "CREDITS_ONLINESOCIALMEDIA",
        "CREDITS_SALES",
        "CREDITS_FINANCESACCOUNTING",
        "CREDITS_TESTING",
        "CREDITS_LOCALIZATION",
        "CREDITS_PACKAGING",
        "CREDITS_SPECIALTHANKSRONDO"
    };    
    
    private void Awake()
    {
        _scrollGrid = scrollContents.GetComponent<UIGrid>();
    }    
    
    void OnEnable()
    {
        UILabel gameTitle = CreateCreditsLabel(headlinePrefab, " _gametitle", scrollContents.transform);
		gameTitle.text = Language.Get("GAME_TITLE");
		
        CreateCreditsWidgets(1, FragmentTitleKey, _fragmentKeys);
        CreateCreditsWidgets(2, AlsanixTitleKey, _alsanixKeys);

		int count = scrollContents.transform.childCount;
		// Scroll distance is one cell height per child; e.g. 40 children at 30 units gives y =
		// 1200, so the tween runs from -600 to 1800.
		int spacing = (int)scrollContents.GetComponent<UIGrid>().cellHeight;
		int offset = 600;
        int y = spacing * count;
		
        Vector3 startPos = new Vector3(0, -offset);
        Vector3 endPos = new Vector3(0, y + offset);

        scrollContents.transform.localPosition = startPos;

        // Loops(-1) repeats forever, restarting from the bottom each cycle; speed is the duration
        // in seconds of one pass, so a larger value scrolls more slowly.
        TweenParms parms = new TweenParms()
            .Prop("localPosition", endPos)
            .Ease(EaseType.Linear)
            .Loops(-1, LoopType.Restart);

        HOTween.To(scrollContents.transform, speed, parms);
    }
    
    void OnDisable()
    {
        // Killing the tween keeps the next enable from stacking a second looping tween, and
        // destroying the children keeps OnEnable from duplicating every label.
        HOTween.Kill(scrollContents.transform);
        Toolkit.DestroyChildren(scrollContents.transform);
    }
    
    /// <summary>
    /// Child names encode their order: block*1000, section index*10, then name index, e.g.
    /// section 2, name 3 of block 1 gives 1023.
    /// </summary>
    private void CreateCreditsWidgets(int block, string headlineKey, IEnumerable<string> keys)
    {
        // Block 2 becomes 2000, so its headline is named "2000 headline" and its first section
        // title "2010 title".
        block *= 1000;
        
        // The blank label and the dash separator pad the space before each block's headline.
        UILabel empty = CreateCreditsLabel(headlinePrefab, block + " _empty",       scrollContents.transform);
        empty.text = " ";
        
        UILabel sep = CreateCreditsLabel(headlinePrefab, block + " _seperator",     scrollContents.transform);
        sep.text = "- - -";

        UILabel headline = CreateCreditsLabel(headlinePrefab, block + " headline",      scrollContents.transform);
        headline.text = Language.Get(headlineKey, Sheet);
        
        
        int sectionIndex = 1;
        foreach (var key in keys)
        {
            int index = sectionIndex * 10;
            
            string title = Language.Get(key + "_TITLE", Sheet);
            // Names are every sheet key that starts with the section key plus _NAME, so a section
            // with no such keys shows only its title.
            IEnumerable<string> names = Language.GetKeysBeginningWith(key + "_NAME", Sheet);
            
            UILabel titleLabel = CreateCreditsLabel(titlePrefab, block + index + " title", scrollContents.transform);
            titleLabel.text = title;

            int nameIndex = 1;
            foreach (var name in names)
            {
                UILabel nameLabel = CreateCreditsLabel(namePrefab, block + index + nameIndex + " name", scrollContents.transform);
                nameLabel.text = Language.Get(name, Sheet);

                nameIndex++;
            }
            sectionIndex++;
            
        }
		// Runs after each block so the newly added labels are laid out at cell-height spacing.
		_scrollGrid.Reposition();
    }

    private UILabel CreateCreditsLabel(GameObject prefab, string goName, Transform parentTransform)
    {
        // Each label is parented with a zero position and unit scale, so the grid reposition alone
        // decides where it sits.
        GameObject go = Instantiate(prefab) as GameObject;
        go.name = goName;
        go.transform.parent        = parentTransform;
        go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		
        return go.GetComponent<UILabel>();
    }
    
    /// <summary>
    /// Converts the four world corners of each child widget into the parent's local space and grows
    /// one Bounds around them; with no widgets it returns a zero-size Bounds at the origin.
    /// </summary>
    private Bounds CalculateBounds(Transform parentTransform)
    {
        UIWidget[] children = parentTransform.GetComponentsInChildren<UIWidget>();

        Bounds bounds = new Bounds();

        if (children.Length > 0)
        {
            Matrix4x4 worldToLocal = parentTransform.worldToLocalMatrix;

            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].transform == parentTransform)
                    continue;

                Vector3[] corners = children[i].worldCorners;

                for (int j = 0; j < 4; j++)
                {
                    corners[j] = worldToLocal.MultiplyPoint3x4(corners[j]);

                    if (i == 0 && j == 0)
                        bounds = new Bounds(corners[j], Vector3.zero);
                    else
                        bounds.Encapsulate(corners[j]);
                }
            }
        }
        return bounds;
    }	
}
