using UnityEngine;

/// <summary>
/// The credit page; its dialog buttons say whether a dialog is open, so Back waits for it.
/// </summary>
public class CreditController : MonoBehaviour
{
    private bool isPopDialog;

    public void SetIsPopDialog(bool ispop)
    {
        isPopDialog = ispop;
    }

    public bool GetIsPopDialog()
    {
        return isPopDialog;
    }
}
