/*
 * A FairyGUI component that, once built from XML, centres itself on the root, plays t_noads, then
 * disposes itself.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

public class TipBoxUI : GComponent
{
    public override void ConstructFromXML(XML cxml)
    {
        base.ConstructFromXML(cxml);
        this.position = new Vector3((GRoot.inst.width - this.width) / 2, (GRoot.inst.height - this.height) / 2, -1000);
        GetTransition("t_noads").Play(()=>{
            Dispose();
        });
    }
}
