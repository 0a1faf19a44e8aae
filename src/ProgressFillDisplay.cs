/*
 * Progress bar whose fill amount and gradient colour both follow one 0 to 1 value; OnValidate
 * applies the inspector value again while editing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressFillDisplay : MonoBehaviour
{
    public Image fillImage;

    public Gradient progressGradient;

    [Range(0.0f, 1.0f)]
    public float fillAmount;
    
    public void SetProgressFill(float value)
    {
        fillImage.fillAmount = value;
        fillImage.color = progressGradient.Evaluate(value);
        fillAmount = value;
    }
    
    void OnValidate()
    {
        if(null != fillImage)
        {
            SetProgressFill(fillAmount);
        }
    }
}
