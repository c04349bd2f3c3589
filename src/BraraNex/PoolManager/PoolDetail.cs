/*
 * Holds the inspector-editable pooling settings for one prefab: its id, the pool size limit,
 * optional timed preloading and the prefab itself. Odin OnValueChanged callbacks keep the preload
 * count within the size limit while the values are edited, and picking a prefab takes the id from
 * the prefab's name. The static SetData overloads build the same settings from code, with clamped
 * values.
 */
using Sirenix.OdinInspector;
using System;
using UnityEngine;

namespace BraraNex.PoolManager
{
    [Serializable]
    public class PoolDetail
    {
        /// <summary>
        /// Key that PoolController uses for this pool. It is set from the prefab's name when a
        /// prefab is picked in the inspector, or passed in through SetData.
        /// </summary>
        [LabelText("缓冲ID")]
        [SerializeField]
        private string m_ID;
        public string id { get { return m_ID; } }


        [LabelText("最大缓冲数量")]
        [Tooltip("这个预置体的最大缓冲池中的实例数。")]
        [OnValueChanged("ChangePoolSize", false)]
        [SerializeField]
        private int m_MaxPoolSize = 10;
        public int maxPoolSize { get { return m_MaxPoolSize; } }
        /// <summary>
        /// Lowering the limit below the preload count pulls the preload count down to match; for
        /// example, a max of 5 with a preload of 8 gives a preload of 5.
        /// </summary>
        private void ChangePoolSize()
        {
            if (m_MaxPoolSize < m_PreloadNums)
            {
                m_PreloadNums = m_MaxPoolSize;
            }
        }

        [LabelText("使用预加载")]
        [SerializeField]
        [OnValueChanged("ChangePreloadValue", false)]
        private bool m_UsePreload;
        /// <summary>
        /// Turning preloading off sets the count to 0, and turning it on raises a count of 0 or
        /// less to 1.
        /// </summary>
        private void ChangePreloadValue()
        {
            if (!m_UsePreload) { m_PreloadNums = 0; return; }
            if (m_PreloadNums <= 0)
            {
                m_PreloadNums = 1;
            }
        }
        public bool usePreload { get { return m_UsePreload; } }

        /// <summary>
        /// 预加载总数
        /// </summary>
        [LabelText("预加载总数")]
        [ShowIf("m_UsePreload")]
        [OnValueChanged("ChangePreloadNums", false)]
        [SerializeField]
        private int m_PreloadNums = 10;
        public int preloadNums { get { return m_PreloadNums; } }
        /// <summary>
        /// Raising the preload count above the limit raises the limit with it, so after an
        /// inspector edit preloadNums is never more than maxPoolSize.
        /// </summary>
        private void ChangePreloadNums()
        {
            if (m_MaxPoolSize < m_PreloadNums)
            {
                m_MaxPoolSize = m_PreloadNums;
            }
        }

        /// <summary>
        /// 预加载间隔
        /// </summary>
        [LabelText("预加载间隔")]
        [PropertyRange(0.03f, 10f)]
        [ShowIf("m_UsePreload")]
        [SerializeField]
        private float m_PreloadBetweenDelay = 0.03f;
        public float preloadBetweenDelay { get { return m_PreloadBetweenDelay; } }

        /// <summary>
        /// 预加载延迟
        /// </summary>
        [LabelText("预加载延迟")]
        [ShowIf("m_UsePreload")]
        [SerializeField]
        private float m_PreloadDelay;
        public float preloadDelay { get { return m_PreloadDelay; } }

        /// <summary>
        /// 预加载单次加载数量
        /// </summary>
        [LabelText("单次加载数量")]
        [ShowIf("m_UsePreload")]
        [PropertyRange(1, 10)]
        [SerializeField]
        private int m_PreloadOnce = 1;
        public int preloadOnce { get { return m_PreloadOnce; } }


        [LabelText("使用消息")]
        [Tooltip("如果启用，则对象缓冲销毁的时候会接收到Start()消息。")]
        [SerializeField]
        private bool m_SendUnityMessage;
        public bool sendMessage { get { return m_SendUnityMessage; } }

        [LabelText("预制体")]
        [SerializeField]
        [OnValueChanged("ChangeItem", false)]
        private GameObject m_Item;
        public GameObject prefab { get { return m_Item; } }
        private void ChangeItem()
        {
            // Clearing the prefab also clears the id.
            if (m_Item == null) { m_ID = null; return; }
            m_ID = m_Item.name;
        }


        /// <summary>
        /// The short overloads use a limit of 10 and no preloading; their preloadDelay of 0 is
        /// clamped up to 0.03.
        /// </summary>
        public static PoolDetail SetData(string id, GameObject prefab, bool sendMessage)
        {
            return SetData(id, prefab, 10, false, 0, 1f, 0f, 1, sendMessage);
        }
        public static PoolDetail SetData(string id, GameObject prefab)
        {
            return SetData(id, prefab, 10, false, 0, 1f, 0f, 1, false);
        }
        public static PoolDetail SetData(string id, GameObject prefab, int maxPoolSize, bool usePreload, int preloadNums, float preloadBetweenDelay, float preloadDelay, int preloadOnce, bool sendMessage)
        {
            PoolDetail data = new PoolDetail();

            data.m_ID = id;
            // A negative limit becomes 0, and the preload count is then kept between 0 and that
            // limit.
            data.m_MaxPoolSize = Mathf.Clamp(maxPoolSize, 0, int.MaxValue);

            data.m_UsePreload = usePreload;
            data.m_PreloadNums = Mathf.Clamp(preloadNums, 0, data.m_MaxPoolSize);
            data.m_PreloadBetweenDelay = preloadBetweenDelay;
            // Here the 0.03 to 10 clamp applies to preloadDelay and preloadOnce is kept between 1
            // and 10. preloadBetweenDelay is stored as given, and PreloadMono replaces a value of
            // 0 or less with 0.017.
            data.m_PreloadDelay = Mathf.Clamp(preloadDelay, 0.03f, 10);
            data.m_PreloadOnce = Mathf.Clamp(preloadOnce, 1, 10);

            data.m_SendUnityMessage = sendMessage;
            data.m_Item = prefab;

            return data;
        }
    }
}
