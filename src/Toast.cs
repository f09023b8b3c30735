/// <summary>
/// Immutable record of one toast, holding message text, a duration and a type that picks the icon.
/// Its fields are set once in the constructor and exposed through read-only properties.
/// </summary>
public class Toast {       
    private readonly string _message;
    public string Message {
        get { return _message; }
    }

    private readonly float _duration;
    public float Duration {
        get { return _duration; }
    }

    private readonly ToastType _type;
    public ToastType Type {
        get { return _type; }
    }

    public enum ToastType {None, Mission, Unit}

    public Toast(string message, float duration, ToastType type) {
        _message = message;
        _duration = duration;
        _type = type;
    }
}
