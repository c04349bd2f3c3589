using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bar whose value (0..1) is the fill amount of its image.
/// </summary>
public class UIEnergyBar : MonoBehaviour
{
    // Filled image; defaults to the Image on this object.
    public Image image;
    private float m_Value = 1;

    public float value
    {
        get { return m_Value; }
        set
        {
            m_Value = Mathf.Clamp01(value);
            if (image == null)
            {
                image = GetComponent<Image>();
            }
            image.fillAmount = m_Value;
        }
    }
}
