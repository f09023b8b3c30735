/*
 * Drives an orthographic map camera once per LateUpdate. Each frame it zooms from the scroll
 * wheel, turns smoothly toward one of four compass facings, pans from keys and screen edges,
 * drag-pans with the middle button, and then clamps the position so the view stays inside a field
 * taken from bounds. Keyboard panning and drag panning both keep a velocity that carries over
 * frames and shrinks by a damping factor, so motion eases out after input stops. Zoom and rotate
 * requests arrive through MapControls events, which are registered in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Camera))]
public class MapCamera : MonoBehaviour {

    public float panSpeed = 60.0F;
    public float mousePanSpeed = 60f;
    public float maxPanSpeed = 80f;
    /// <summary>
    /// Used only as the divisor 1 - minMoveSpeedModifier in the speed scale; 0.33 divides by 0.67,
    /// and values near 1 make the scale very large.
    /// </summary>
    public float minMoveSpeedModifier = 0.33f;
    public float panDampening = 0.6f;
    public float mouseDampening = 0.9f;
    public int zoomRate = 80;
    public float zoomDamp = 0.8f;

    private Vector3 _newPos = Vector3.zero;
    /// <summary>
    /// Step added to or taken from the orthographic size on each zoom event.
    /// </summary>
    private float _zoomAmount = 10f;
    /// <summary>
    /// Multiplies deltaTime into the lerp fraction; at 60 fps, 10/60 ≈ 0.17 of the remaining angle
    /// is covered each frame.
    /// </summary>
    private float _rotationRate = 10f;

    /// <summary>
    /// Changes at once on a rotate event, before the turn finishes. Both the drag mapping and the
    /// boundary clamp read it.
    /// </summary>
    private CardinalDirection _cameraDirection = CardinalDirection.North;

    public float screenBorderForMoving = 5f;
    public Bounds bounds;
    private Vector3 _fieldMax;
    private Vector3 _fieldMin;
    private float _zoomSize;
    /// <summary>
    /// Kept between frames so one scroll impulse is spread over several frames, shrinking by
    /// zoomDamp each time.
    /// </summary>
    private float _deltaZoom;

    private Quaternion _wantedRotation;
    private bool _panOnBorders = true;
    private bool _isPanning;
    /// <summary>
    /// Cast to int for Input.GetMouseButton, where 0 is left, 1 is right and 2 is middle; the enum
    /// order matches those indices.
    /// </summary>
    private MouseButton _panButton = MouseButton.Middle;
    private float _moveHorizontal;
    private float _moveVertical;

    /// <summary>
    /// Yaw angles in degrees, chosen by GetRotationAngle.
    /// </summary>
    private const float _north = 0;
    private const float _east = 90;
    private const float _south = 180;
    private const float _west = 270;

    public enum Direction { Left, Right, In, Out}

    private enum CardinalDirection { North, East, South, West }
    
    private enum MouseButton { Left, Right, Middle }

    /// <summary>
    /// CheckCamera only logs, so a perspective camera still goes on to Init and registers handlers.
    /// </summary>
    private void Awake() {
        CheckCamera();
        Init();
        RegisterEventHandlers();
    }

    private void OnDestroy() {
        UnregisterEventHandlers();
    }

    private void RegisterEventHandlers() {
        GameplaySettingManager.ScrollSpeedChanged += OnScrollSpeedChanged;
        MapControls.ZoomPressed += OnZoomPressed;
        MapControls.RotatePressed += OnRotatePressed;
    }

    private void UnregisterEventHandlers() {
        GameplaySettingManager.ScrollSpeedChanged -= OnScrollSpeedChanged;
        MapControls.ZoomPressed -= OnZoomPressed;
        MapControls.RotatePressed -= OnRotatePressed;
    }

    private void OnScrollSpeedChanged(float value) {
        SetCameraScrollSpeed(value);
    }

    private void SetCameraScrollSpeed(float value) {
        // Mathf.Lerp clamps value to 0..1, so the speed ranges from 50 to 100; for example, 0.5
        // gives 75. It overwrites the inspector values for both keyboard and drag speed.
        panSpeed = Mathf.Lerp(50, 100, value);
        mousePanSpeed = Mathf.Lerp(50, 100, value);
    }

    private void CheckCamera() {
        if (!camera.isOrthoGraphic) {
            Debug.LogError(GetType().Name + " script is for Orthographic camera, use different script for perspective camera!");
        }
    }

    private void Init() {
        _zoomSize = camera.orthographicSize;
        _wantedRotation = transform.rotation;
        // Halving the extents about the center puts the usable field at half the box's size, e.g.
        // extents of (200, 0, 200) about the origin give a field edge at x = 100.
        _fieldMax = bounds.center + bounds.extents * 0.5f;
        _fieldMin = bounds.center - bounds.extents * 0.5f;
        SetCameraScrollSpeed(GameplaySettingManager.GetScrollSpeed());
    }

    private void OnZoomPressed(Direction direction) {
        // Out enlarges the orthographic size, so more of the map is visible; In shrinks it.
        // SetZoom clamps the result.
        float zoom = direction == Direction.Out ? _zoomSize + _zoomAmount : _zoomSize - _zoomAmount;
        SetZoom(zoom);
    }

    private void OnRotatePressed(Direction direction) {
        _cameraDirection = GetDirection(direction);
        SetRotation(_cameraDirection);
    }

    public void SetZoom(float zoom) {
        // Size times aspect is half the view width, so this caps the half-width at half the x
        // extent, and the floor is half of that cap. For example, extents.x 200 at 16:9 gives
        // 100/1.778 ≈ 56.25, so the size is clamped to 28.1..56.25.
        float xLimit = bounds.extents.x * 0.5f / camera.aspect;
        camera.orthographicSize = Mathf.Clamp(zoom, xLimit * 0.5f, xLimit);
    }

    private void SetRotation(CardinalDirection direction) {
        // Keeps the current pitch and roll and replaces only the yaw, so the tilt survives.
        // HandleRotation turns toward the new target over later frames.
        Vector3 angle = transform.rotation.eulerAngles;
        angle.y = GetRotationAngle(direction);
        _wantedRotation = Quaternion.Euler(angle);
    }

    private void LateUpdate() {

        // While either menu is open the whole update is skipped, so rotation and pan momentum
        // freeze instead of running on.
        if(OptionsMenu.OptionsOpen || Prompt.PromptOpen)
            return;

        // Read before this frame's zoom step, so the speed scales and the boundary clamp below use
        // the size from the previous frame.
        _zoomSize = camera.orthographicSize;
        float deltaTime = RealTime.deltaTime;

        // Order matters here. HandlePanning reads the _isPanning value left by the previous
        // frame's PanAcrossViewPlane, and the clamp runs last so it corrects movement from both
        // pan steps.
        HandleZooming(deltaTime);
        HandleRotation(deltaTime);
        HandlePanning(deltaTime);
        PanAcrossViewPlane(deltaTime);
        IfOutsideBoundaries();
    }

    private void HandleRotation(float deltaTime) {
        // The fraction scales with frame time, so the turn slows as it nears the target. A
        // fraction above 1 is clamped, so a long frame snaps straight to the target.
        transform.rotation = Quaternion.Lerp(transform.rotation, _wantedRotation, deltaTime * _rotationRate);
    }
    
    private void HandleZooming(float deltaTime) {
        float wantedSize = _zoomSize;
        // Scrolling up gives a positive axis and shrinks the size, which zooms in. The accumulator
        // is added and then damped, so one impulse moves the size by about 1/(1-0.8) = 5 times its
        // value in total.
        _deltaZoom = _deltaZoom - Input.GetAxis("Mouse ScrollWheel") * zoomRate * deltaTime;
        wantedSize = wantedSize + _deltaZoom;
        _deltaZoom = _deltaZoom * zoomDamp;
        SetZoom(wantedSize);
    }

    private void HandlePanning(float deltaTime) {
        
        // Flattening right and up onto the ground plane turns screen directions into horizontal
        // world directions. On a tilted camera, up has a forward part that becomes screen-up on
        // the map.
        Vector3 groundRight = transform.right;
        groundRight.y = 0;
        groundRight = groundRight.normalized;
        Vector3 groundUp = transform.up;
        groundUp.y = 0;
        groundUp = groundUp.normalized;

        bool panningAllowed = !_isPanning && _panOnBorders;
        // The scale falls as the orthographic size grows: size 10 gives 100/10/0.67 ≈ 14.9, and
        // size 20 gives about 7.5.
        float modifier = 100f / _zoomSize / (1 - minMoveSpeedModifier);

        // && binds tighter than ||, so panningAllowed gates only the screen-border test; buttons
        // and arrow keys pan even while dragging.
        if (Input.GetButton("Camera Left") || Input.GetKey(KeyCode.LeftArrow) ||
            Input.mousePosition.x < screenBorderForMoving && panningAllowed) {
            _newPos -= groundRight * panSpeed * modifier * deltaTime;
        } 
        if (Input.GetButton("Camera Right") || Input.GetKey(KeyCode.RightArrow) ||
            Input.mousePosition.x > Screen.width - screenBorderForMoving && panningAllowed) {
            _newPos += groundRight * panSpeed * modifier * deltaTime;
        } 
        if (Input.GetButton("Camera Up") || Input.GetKey(KeyCode.UpArrow) ||
            Input.mousePosition.y > Screen.height - screenBorderForMoving && panningAllowed) {
            _newPos += groundUp * panSpeed * modifier * deltaTime;
        }
        if (Input.GetButton("Camera Down") || Input.GetKey(KeyCode.DownArrow) ||
            Input.mousePosition.y < screenBorderForMoving && panningAllowed) {
            _newPos -= groundUp * panSpeed * modifier * deltaTime;
        }
        // _newPos is a velocity, not a position. It is capped in length at maxPanSpeed times the
        // scale, added to the position, then multiplied by 0.6 so it dies away after the keys are
        // released.
        _newPos = Vector3.ClampMagnitude(_newPos, maxPanSpeed * modifier);
        transform.position += _newPos;
        _newPos *= panDampening;
    }

    private void IfOutsideBoundaries() {
        // Facing east or west turns the view 90 degrees. The vertical half-extent, which is the
        // orthographic size, then lies along world x, and the horizontal one (size times aspect)
        // lies along z.
        bool xIsOrthographicSize = _cameraDirection == CardinalDirection.East || _cameraDirection == CardinalDirection.West;
        float xLimit = xIsOrthographicSize ? _zoomSize : _zoomSize * camera.aspect;
        float zLimit = xIsOrthographicSize ? _zoomSize * camera.aspect : _zoomSize;
        Vector3 position = transform.position;
        // Each test moves the centre so the view edge sits on the field edge. For example, field
        // max x 100, size 20 and aspect 1.5 facing north give xLimit 30, capping x at 70. If the
        // view is wider than the field, the min test runs last and wins.
        if (position.x >= _fieldMax.x - xLimit) {
            position.x = _fieldMax.x - xLimit;
            transform.position = position;
        }
        if (position.z >= _fieldMax.z - zLimit) {
            position.z = _fieldMax.z - zLimit;
            transform.position = position;
        }
        if (position.x <= _fieldMin.x + xLimit) {
            position.x = _fieldMin.x + xLimit;
            transform.position = position;
        }
        if (position.z <= _fieldMin.z + zLimit) {
            position.z = _fieldMin.z + zLimit;
            transform.position = position;
        }
    }

    private void PanAcrossViewPlane(float deltaTime) {
        float modifier = 100f / _zoomSize / (1 - minMoveSpeedModifier);

        #region Mouse Dragging
        // While the button is held, the velocity is replaced each frame from mouse deltas. After
        // release, the last value keeps coasting and shrinks by mouseDampening.
        if (Input.GetMouseButton((int)_panButton)) {
            _isPanning = true;

            float xAxisMouse = Input.GetAxis("Mouse X");
            float yAxisMouse = Input.GetAxis("Mouse Y");

            bool facingSouth = _cameraDirection == CardinalDirection.South;
            bool facingNorth = _cameraDirection == CardinalDirection.North;
            bool facingEast = _cameraDirection == CardinalDirection.East;
            bool facingWest = _cameraDirection == CardinalDirection.West;

            // Maps mouse motion to world x and z for the current facing so the map follows the
            // cursor. Facing north, moving the mouse right gives -1 on x; facing east, x uses
            // -mouseY and z uses +mouseX.
            _moveHorizontal = facingNorth || facingSouth ? facingNorth ? -xAxisMouse : xAxisMouse : facingWest ? yAxisMouse : -yAxisMouse;
            _moveVertical = facingEast || facingWest ? facingWest ? -xAxisMouse : xAxisMouse : facingNorth ? -yAxisMouse : yAxisMouse;
        } else {
            _isPanning = false;
        }
        #endregion

        transform.Translate(Vector3.right * _moveHorizontal * mousePanSpeed * modifier * deltaTime, Space.World);
        transform.Translate(Vector3.forward * _moveVertical * mousePanSpeed * modifier * deltaTime, Space.World);

        _moveHorizontal *= mouseDampening;
        _moveVertical *= mouseDampening;
    }

    private CardinalDirection GetDirection(Direction direction) {
        // Steps through the enum's declared order, so the (int) cast relies on values 0 to 3 with
        // no gaps. Right from West wraps to North, and Left from North wraps to West.
        CardinalDirection[] values = (CardinalDirection[])Enum.GetValues(typeof(CardinalDirection));

        int current = (int)_cameraDirection;
        int next = 0;

        if (direction == Direction.Right) {
            next = current < values.Length - 1 ? current + 1 : 0;
        } else {
            next = current > 0 ? current - 1 : values.Length - 1;
        }
        return values[next];
    }
    
    private float GetRotationAngle(CardinalDirection direction) {
        float angle = 0f;
        // A value matching no case leaves the angle at 0, which is north.
        switch (direction) {
        case CardinalDirection.North:
            angle = _north;
            break;
        
        case CardinalDirection.East:
            angle = _east;
            break;
        
        case CardinalDirection.South:
            angle = _south;
            break;
        
        case CardinalDirection.West:
            angle = _west;
            break;      
        };
        return angle;
    }

    void OnDrawGizmos() {
        DrawBounds();
    }

    void DrawBounds() {
        Gizmos.color = Color.green;
        // Passing extents as the size draws a box half the size of bounds, which is the same box
        // as the field limits set in Init.
        Gizmos.DrawWireCube(bounds.center, bounds.extents);
    }
}
