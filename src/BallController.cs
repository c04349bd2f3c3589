using UnityEngine;

/// <summary>
/// The player's ball; shows the skin that is picked.
/// </summary>
public class BallController : MonoBehaviour
{
    public static BallController Instance;
    private MeshRenderer m_Renderer;

    void Awake()
    {
        Instance = this;
        m_Renderer = GetComponent<MeshRenderer>();
    }

    void Start()
    {
        SetBallSkin();
    }

    // Skin id 7 loads BallMat/Ball7.
    public void SetBallSkin()
    {
        m_Renderer.material = Resources.Load<Material>("BallMat/Ball" + GlobalValue.ballPickedID);
    }
}
