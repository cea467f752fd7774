/*
 * Mirrors the stored audio and vibration settings in two toggle buttons and applies the audio one.
 * A toggle writes its new state to PlayerPrefs, and OnChengAudioVitate then rereads both keys, so
 * the buttons and the audio follow what is stored.
 */
using FairyGUI;
using UnityEngine;

public class SetPanel : BasePanel
{
    private GButton btn_audio;
    private GButton btn_vitate;



    public SetPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {

    }
    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_back").onClick.Add(()=>{
            ToOtherPanel(UIPanelType.MainPanel, true, false);
        });
        btn_audio = contentPane.GetChild("btn_audio").asButton;
        btn_vitate = contentPane.GetChild("btn_vitate").asButton;
        btn_audio.onChanged.Add(() => {

            Debug.Log("btn_audio= " + btn_audio.selected);
            // The stored value is the inverse of the button: selected writes 0, unselected writes
            // 1.
            PlayerPrefs.SetInt(DataEvents.Data_audio_state, btn_audio.selected ? 0 : 1);
            OnChengAudioVitate();
        });
        btn_vitate.onChanged.Add(() => {

            Debug.Log("btn_vitate= " + btn_vitate.selected);
            PlayerPrefs.SetInt(DataEvents.Data_vitate_state, btn_vitate.selected ? 0 : 1);
            OnChengAudioVitate();
        });
    }


    protected override void OnShown()
    {
        OnChengAudioVitate();
        OnScaleShow();
    }
    private void OnChengAudioVitate() {
        // Only a stored 1 counts as on. A missing key reads as 0, so the button shows selected and
        // audio is stopped until the player changes it.
        if (PlayerPrefs.GetInt(DataEvents.Data_audio_state) == 1)
        {
            btn_audio.selected = false;
            GameManager.Instance.audioSourceManager.PlayAudio();
        }
        else
        {
            btn_audio.selected = true;
            GameManager.Instance.audioSourceManager.StopAudio();
        }

        if (PlayerPrefs.GetInt(DataEvents.Data_vitate_state) == 1)
        {
            btn_vitate.selected = false;
        }
        else {
            btn_vitate.selected = true;
        }
    }
}
