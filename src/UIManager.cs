/*
 * Holds the panel for each type and a list of the panels on screen. ShowPanel and HidePanel change
 * that list and call the panel's Show or Hide only when its membership changes. The two screen
 * switches hide everything before showing their first panel.
 */
using System;
using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// Creates each panel the first time it is used and keeps it; shows and hides panels.
/// </summary>
public class UIManager
{
    private Dictionary<UIPanelType, BasePanel> panelDict = new Dictionary<UIPanelType, BasePanel>();
    private List<BasePanel> shownPanels = new List<BasePanel>();

    public UIManager()
    {
        UIObjectFactory.SetPackageItemExtension("ui://Res_Common/TipBox", typeof(TipBoxUI));
    }

    public BasePanel GetPanel(UIPanelType uiPanelType)
    {
        if (!panelDict.TryGetValue(uiPanelType, out BasePanel panel))
        {
            // The class, the package and the component all carry the type's name.
            string name = uiPanelType.ToString();
            // ShopPanel, for example, needs a class named ShopPanel with a (string, UIPanelType,
            // UIManager) constructor, and is built with ("ShopPanel", ShopPanel, this).
            panel = (BasePanel)Activator.CreateInstance(Type.GetType(name), name, uiPanelType, this);
            panelDict.Add(uiPanelType, panel);
        }
        return panel;
    }

    public void ShowPanel(UIPanelType uiPanelType)
    {
        BasePanel panel = GetPanel(uiPanelType);
        if (!shownPanels.Contains(panel))
        {
            shownPanels.Add(panel);
            panel.Show();
        }
    }

    public void HidePanel(UIPanelType uiPanelType)
    {
        BasePanel panel = GetPanel(uiPanelType);
        if (shownPanels.Remove(panel))
        {
            panel.Hide();
        }
    }

    private void HideAll()
    {
        // Runs backwards because each HidePanel removes the entry at i.
        for (int i = shownPanels.Count - 1; i >= 0; i--)
        {
            HidePanel(shownPanels[i].uiPanelType);
        }
    }

    public void MainUIManager()
    {
        HideAll();
        ShowPanel(UIPanelType.MainPanel);
    }

    public void GameUIManager()
    {
        HideAll();
        ShowPanel(UIPanelType.GameFirePanel);
    }
}
