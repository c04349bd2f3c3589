/*
 * Records the transform's scale and rotation when InitData runs, plus RectTransform offsets and
 * size for UI objects, and LoadFromPool restores them each time the object is reused. PutIntoPool
 * moves the object under the pool node, deactivates it and stamps the time. InitData must run
 * first, because it sets data, the pool parent and the RectTransform that the other methods read.
 * When data.sendMessage is set, every re-enable after the first one broadcasts Start to the
 * object's components.
 */
using UnityEngine;

namespace BraraNex.PoolManager
{
    /** 池化对象
     * 池化对象, 处理对象的 Enable 事件
     * 首次创建会跳过Start, 之后会补发Start信号
     */
    class PoolableObject : MonoBehaviour
    {
        RectTransform m_RectTrans = null;
        Vector2 m_OffsetMin = Vector2.zero;
        Vector2 m_OffsetMax = Vector2.zero;
        Vector2 m_SizeDelta = Vector2.zero;
        Vector3 m_LocalScale = Vector3.zero;
        Vector3 m_EulerAngles = Vector3.zero;

        internal string id { get; private set; }
        internal Transform poolParent { get; private set; } = null;
        internal PoolDetail data { get; private set; } = null;
        internal float inPoolTime { get; private set; } = 0.0f;
        internal bool isUI { get; private set; } = false;

        //缓冲池管理操作--------------------------------------------------------
        internal void InitData(PoolDetail data, bool isUI)
        {
            this.isUI = isUI;
            this.data = data;
            poolParent = isUI ? MSingletonComponent<PoolManager>.Instance.uiPool : MSingletonComponent<PoolManager>.Instance.commonPool;
            id = data.id;
            // Reset so that the first enable after init is skipped, because Unity calls Start
            // itself on a fresh object.
            m_FirstCreate = true;

            //初始化时记录物体 大小 角度
            m_LocalScale = transform.localScale + Vector3.zero;
            m_EulerAngles = transform.localEulerAngles + Vector3.zero;

            if (isUI)
            {
                //初始化时, 若是 UI 再记录自己的偏移量
                m_RectTrans = transform as RectTransform;
                // This is set only for UI objects, and LoadFromPool dereferences it whenever isUI
                // is true.
                m_OffsetMin = m_RectTrans.offsetMin + Vector2.zero;
                m_OffsetMax = m_RectTrans.offsetMax + Vector2.zero;
                m_SizeDelta = m_RectTrans.sizeDelta + Vector2.zero;
            }

            transform.SetParent(poolParent);
        }

        /** 读池, 重置位置并恢复初始化时记录的 大小 角度 偏移量 */
        internal void LoadFromPool()
        {
            // Position is not recorded; it is only zeroed in local space.
            transform.localPosition = Vector3.zero;
            transform.localScale = m_LocalScale + Vector3.zero;
            transform.localEulerAngles = m_EulerAngles + Vector3.zero;

            if (isUI)
            {
                m_RectTrans.offsetMin = m_OffsetMin + Vector2.zero;
                m_RectTrans.offsetMax = m_OffsetMax + Vector2.zero;
                m_RectTrans.sizeDelta = m_SizeDelta + Vector2.zero;
            }
        }

        /** 存池, 将自己挂载到池对象下面, 并隐藏自己 */
        internal void PutIntoPool()
        {
            transform.SetParent(poolParent);
            gameObject.SetActive(false);
            // Real time since startup, so the stamp ignores Time.timeScale.
            inPoolTime = Time.realtimeSinceStartup;
        }


        //池化对象内部方法--------------------------------------------------------
        bool m_FirstCreate = true;

        /** 池化时会发生隐藏 */
        void OnEnable()
        {
            // Null data means InitData has not run yet.
            if (data == null || !data.sendMessage)
                return;

            if (m_FirstCreate)
            {
                m_FirstCreate = false;
                return;
            }

            // Reaches Start on this object and all its children; DontRequireReceiver stops an
            // error being logged when nothing receives it.
            this.gameObject.BroadcastMessage("Start", null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
