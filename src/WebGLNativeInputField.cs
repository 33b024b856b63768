/*
 * Input field that adds a dialog title, button labels and a dialog type. OverlayHtml is the
 * default type.
 */
using UnityEngine;
using UnityEngine.UI;

public class WebGLNativeInputField : InputField
{
    public string m_DialogTitle = "Input Text";
    public string m_DialogOkBtn = "OK";
    public string m_DialogCancelBtn = "Cancel";

    public enum EDialogType
    {
        PromptPopup,
        OverlayHtml
    }

    public EDialogType m_DialogType = EDialogType.OverlayHtml;
}
