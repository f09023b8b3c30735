// Stand-in for the Unity 4 engine (UnityEngine): shared engine enums. State only; it draws/plays nothing.
namespace UnityEngine
{
    /// <summary>Key and mouse button codes, with the Unity 4 numeric values.</summary>
    public enum KeyCode
    {
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        A = 97,
        D = 100,
        E = 101,
        Q = 113,
        S = 115,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Mouse0 = 323,
        Mouse1 = 324
    }

    /// <summary>Speaker layout of the audio output.</summary>
    public enum AudioSpeakerMode
    {
        Raw = 0,
        Mono = 1,
        Stereo = 2,
        Quad = 3,
        Surround = 4,
        Mode5point1 = 5,
        Mode7point1 = 6,
        Prologic = 7
    }

    /// <summary>Editor visibility and saving flags of an object.</summary>
    [System.Flags]
    public enum HideFlags
    {
        HideInHierarchy = 1
    }

    /// <summary>Kind of network connection available.</summary>
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    /// <summary>How an image is scaled to fit a rectangle.</summary>
    public enum ScaleMode
    {
        StretchToFill = 0
    }

    /// <summary>Coordinate space for transform operations.</summary>
    public enum Space
    {
        World = 0,
        Self = 1
    }

    /// <summary>Pixel format of a texture.</summary>
    public enum TextureFormat
    {
        ARGB32 = 5
    }

    /// <summary>Whether SendMessage requires a receiver.</summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
