/*
 * Turns one FairyGUI component into a screen that a UIManager switches. Construction loads package
 * UI/<name> and builds its component. Show puts the component on GRoot and hooks a per-frame timer
 * that forwards to OnUpdate, and Hide undoes both. Subclasses reach other screens only through the
 * UIManager, so its list of shown panels stays in step.
 */
using FairyGUI;
using UnityEngine;

/// <summary>
/// A screen made from the FairyGUI component of the same name. Panels persist: OnInitPannel runs on the first
/// show only, OnShown on every show, OnUpdate every frame while shown, OnHide on every hide.
/// </summary>
public class BasePanel
{
    protected GComponent contentPane;
    protected UIManager _uiManager;
    public UIPanelType uiPanelType;
    private bool isInit;

    public BasePanel(string packageName, UIPanelType uiPanelType, UIManager uiManager)
    {
        this.uiPanelType = uiPanelType;
        _uiManager = uiManager;
        UIPackage.AddPackage("UI/" + packageName);
        contentPane = UIPackage.CreateObject(packageName, packageName).asCom;
    }

    public void Show()
    {
        if (!isInit)
        {
            isInit = true;
            OnInitPannel();
        }
        GRoot.inst.AddChild(contentPane);
        // Each Show passes a new delegate for Update, and Remove in Hide still matches it because
        // delegates for the same method on the same object compare equal.
        Timers.inst.AddUpdate(Update);
        OnShown();
    }

    public void Hide()
    {
        GRoot.inst.RemoveChild(contentPane);
        Timers.inst.Remove(Update);
        OnHide();
    }

    private void Update(object param)
    {
        OnUpdate();
    }

    protected virtual void OnInitPannel() { }
    protected virtual void OnShown() { }
    protected virtual void OnUpdate() { }
    protected virtual void OnHide() { }

    protected void ToOtherPanel(UIPanelType otherType, bool closeSelf, bool showOther)
    {
        if (closeSelf)
        {
            // Hiding comes first. With otherType equal to its own type and both flags set, the
            // panel is hidden and shown again, so OnHide and then OnShown run.
            _uiManager.HidePanel(uiPanelType);
        }
        if (showOther)
        {
            _uiManager.ShowPanel(otherType);
        }
    }

    protected void ToCloseSelfUI()
    {
        _uiManager.HidePanel(uiPanelType);
    }

    // 弹出的缩放效果
    protected void OnScaleShow()
    {
        // Starts at 80% size and grows to full size over 0.2 s.
        contentPane.SetScale(0.8f, 0.8f);
        contentPane.TweenScale(new Vector2(1, 1), 0.2f);
    }

    public void OnSendTipBoxUI(string text)
    {
        GComponent tipBox = UIPackage.CreateObject("Res_Common", "TipBox").asCom;
        tipBox.GetChild("title").text = text;
        GRoot.inst.AddChild(tipBox);
    }

    protected static T Instantiate<T>(T original) where T : Object
    {
        return Object.Instantiate(original);
    }
}
