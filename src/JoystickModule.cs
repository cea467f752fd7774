using FairyGUI;
using UnityEngine;

/// <summary>
/// Battle joystick: a touch on joystick_touch drags the joystick thumb around joystick_center, at most radius away.
/// onMove is called with the angle in degrees (0 = right, y down), onEnd on release, when the thumb goes back
/// beside the centre wherever it has been moved.
/// </summary>
public class JoystickModule
{
    public EventListener onMove = new EventListener();
    public EventListener onEnd = new EventListener();
    public float radius = 150;

    private GObject _button;
    private GObject _center;
    private GObject _touchArea;
    private Vector3 _initOffset;
    private bool _touching;

    public JoystickModule(GComponent mainView)
    {
        _button = mainView.GetChild("joystick");
        _center = mainView.GetChild("joystick_center");
        _touchArea = mainView.GetChild("joystick_touch");
        _initOffset = _button.position - _center.position;

        _touchArea.onTouchBegin.Add(OnTouchBegin);
        _touchArea.onTouchMove.Add(OnTouchMove);
        _touchArea.onTouchEnd.Add(OnTouchEnd);
    }

    private void OnTouchBegin(EventContext context)
    {
        _touching = true;
        OnTouchMove(context);
    }

    private void OnTouchMove(EventContext context)
    {
        if (!_touching)
            return;
        float centerX = _center.x + _center.width / 2;
        float centerY = _center.y + _center.height / 2;
        float offsetX = context.inputEvent.x - centerX;
        float offsetY = context.inputEvent.y - centerY;
        float degree = Mathf.Atan2(offsetY, offsetX) * Mathf.Rad2Deg;
        float length = Mathf.Sqrt(offsetX * offsetX + offsetY * offsetY);
        if (length > radius)
        {
            offsetX = offsetX * radius / length;
            offsetY = offsetY * radius / length;
        }
        _button.position = new Vector3(centerX + offsetX - _button.width / 2, centerY + offsetY - _button.height / 2, 0);
        onMove.Call(degree);
    }

    private void OnTouchEnd(EventContext context)
    {
        if (!_touching)
            return;
        _touching = false;
        _button.position = _center.position + _initOffset;
        onEnd.Call();
    }
}
