/*
 * Pool test object that tints its sprite with a random colour on Start and logs its name.
 */
using UnityEngine;

public class PoolTest : MComponent {

    [SerializeField] internal SpriteRenderer m_Sprite;

    public void InitData() {
        if (m_Sprite != null) {
            // Alpha defaults to 1, so the tint is always opaque.
            m_Sprite.color = new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
        }
    }

    protected override void Awake() {
        base.Awake();
    }

    void Start() {
        InitData();
        Trace.Log(gameObject.name,"Start");
    }
}
