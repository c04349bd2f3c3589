/*
 * Keeps reusable instances of registered prefabs, keyed by the id of each PoolDetail. Instances
 * for an id move between two lists: prepared ones wait in the pool, and shown ones have been
 * handed out by LoadFromPool and come back through PutIntoPool. InitData registers a detail and
 * seeds it, either at once or through a timed PoolPreload. Whenever prepared plus shown goes over
 * maxPoolSize, SetDirty queues the id, and Update, ticked by PoolManager, destroys the oldest
 * prepared instances that have sat in the pool long enough. All of this state is static and shared
 * by every pool id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BraraNex.PoolManager
{
    internal class PoolController
    {
        /// <summary>
        /// 预加载超过多久会进行删减
        /// </summary>
        private static readonly float RemoveTime = 5f;

        /// <summary>
        /// 准备加载的物体
        /// </summary>
        private static Dictionary<string, List<PoolableObject>> m_Prepares = new Dictionary<string, List<PoolableObject>>();

        /// <summary>
        ///  正在显示的物体
        /// </summary>
        private static Dictionary<string, List<PoolableObject>> m_Shows = new Dictionary<string, List<PoolableObject>>();

        /// <summary>
        /// 所有预制体资源
        /// </summary>
        private static Dictionary<string, PoolDetail> m_Details = new Dictionary<string, PoolDetail>();

        /// <summary>
        /// 缓冲池预加载列表
        /// </summary>
        private static List<PoolPreload> m_PreloadList = new List<PoolPreload>();

        /// <summary>
        /// 缓冲池超过最大加载后待删除的ID队列集合
        /// </summary>
        private static List<string> m_DirtyIDs = new List<string>();

        /// <summary>
        /// Set by SetDirty and cleared at the start of each Update pass; Update sets it again only
        /// if some id is still over its limit, so idle ticks return at once.
        /// </summary>
        private static bool m_IsDirty = false;


        /// <summary>
        /// Registers a pool setting by id. A second detail with an id that is already registered is
        /// ignored, so the first registration wins. Preloading settings start a timed preload, and
        /// any other setting gets one instance created right away.
        /// </summary>
        internal static void InitData(PoolDetail detail)
        {
            string id = detail.id;
            if (m_Details.ContainsKey(id))
                return;

            m_Details.Add(id, detail);

            if (detail.usePreload)
            {
                PoolPreload preload = new PoolPreload();
                preload.StartPreload(detail);
                m_PreloadList.Add(preload);
            }
            else Preload(detail);
        }

        /// <summary>
        /// 移除预加载池
        /// </summary>
        internal static void RemovePreload(PoolPreload preload)
        {
            // Called by PreloadMono once its coroutine has finished.
            if (m_PreloadList.Contains(preload)) m_PreloadList.Remove(preload);
            if (m_PreloadList.Count <= 0)
            {
                m_PreloadList.Clear();
            }
        }

        /// <summary>
        /// 预加载数据
        /// </summary>
        internal static void Preload(PoolDetail data)
        {
            string id = data.id;
            // Creates a fresh instance and sends it into the pool through its own PutIntoPool
            // before recording it as prepared.
            PoolableObject obj = CreatePrefabInPool(id);
            obj.PutIntoPool();
            if (!m_Prepares.ContainsKey(id))
                m_Prepares.Add(id, new List<PoolableObject>());
            m_Prepares[id].Add(obj);

            // Prepared and shown instances both count against maxPoolSize. Going over only marks
            // the id for trimming, which happens later in Update.
            if (data.maxPoolSize < GetLoadedNums(id))
            {
                SetDirty(id);
            }
        }

        /// <summary>
        /// 把实例放入缓冲池中
        /// </summary>
        internal static void PutIntoPool(GameObject gameObject)
        {
            PoolableObject poolItem = gameObject.GetComponent<PoolableObject>();
            // Objects without a PoolableObject were not made by this pool, so they are destroyed
            // instead of pooled.
            if (poolItem == null)
            {
                Debug.LogWarningFormat("GameObject {0} 不是缓冲池物体.", gameObject);
                Object.Destroy(gameObject);
                return;
            }
            string id = poolItem.id;
            // Only instances handed out by LoadFromPool are accepted. Returning one twice, or one
            // that is already pooled, is logged and ignored.
            if (!m_Shows.ContainsKey(id) || !m_Shows[id].Contains(poolItem))
            {
                Debug.LogFormat("PoolableObject {0} 不存在缓冲池显示列表中.", id);
                return;
            }

            m_Shows[id].Remove(poolItem);
            // Empty lists are removed together with their key, so a key in m_Shows or m_Prepares
            // always holds at least one entry. LoadFromPool and CheckDirtyPrefabs rely on this
            // when they read index 0.
            if (m_Shows[id].Count <= 0)
            {
                m_Shows[id].Clear();
                m_Shows.Remove(id);
            }
            poolItem.PutIntoPool();

            if (!m_Prepares.ContainsKey(id))
                m_Prepares.Add(id, new List<PoolableObject>());
            // Returned instances go to the end of the list and LoadFromPool takes from the front.
            // The prepared list is therefore first in, first out, and its front is the instance
            // that has been pooled longest.
            m_Prepares[id].Add(poolItem);

            if (poolItem.data.maxPoolSize < GetLoadedNums(id))
            {
                SetDirty(id);
            }
        }

        /// <summary>
        /// 从缓冲池中获取物体
        /// </summary>
        internal static GameObject LoadFromPool(string id)
        {
            // Only registered ids can be loaded; an unknown id logs an error and returns null.
            if (!m_Details.ContainsKey(id))
            {
                Debug.LogError("不存在当前缓冲ID " + id);
                return null;
            }

            PoolableObject reInstance = null;
            if (m_Prepares.ContainsKey(id))
            {
                // Reuses the front prepared instance. With none prepared, a new one is created
                // even if that takes the total past maxPoolSize.
                reInstance = m_Prepares[id][0];
                m_Prepares[id].RemoveAt(0);
                if (m_Prepares[id].Count <= 0)
                {
                    m_Prepares[id].Clear();
                    m_Prepares.Remove(id);
                }
            }
            else reInstance = CreatePrefabInPool(id);

            if (reInstance != null)
            {
                // Activating and tracking the instance as shown is what lets PutIntoPool accept it
                // later.
                reInstance.gameObject.SetActive(true);
                if (!m_Shows.ContainsKey(id))
                    m_Shows.Add(id, new List<PoolableObject>());
                m_Shows[id].Add(reInstance);
            }
            return reInstance.gameObject;
        }

        
        /// <summary>
        /// 创建缓冲池中的预制体物体
        /// </summary>
        private static PoolableObject CreatePrefabInPool(string id)
        {
            if (!m_Details.ContainsKey(id))
            {
                Debug.LogError("不存在当前缓冲ID " + id);
                return null;
            }
            PoolDetail detail = m_Details[id];

            GameObject prefab = detail.prefab;
            // A RectTransform on the prefab marks it as UI. This decides which manager container
            // must exist, and the UI canvas or the plain container is created the first time it is
            // needed.
            bool isUIPrefab = prefab.GetComponent<RectTransform>() != null;

            var manager = MSingletonComponent<PoolManager>.Instance;
            if (isUIPrefab)
            {
                if (manager.uiPool == null) manager.CreateUIPool();
            }
            else
            {
                if (manager.commonPool == null) manager.CreateCommonPool();
            }
            // Adds a PoolableObject to the new instance and passes it the detail and the UI flag.
            PoolableObject poolItem = Object.Instantiate(prefab).AddComponent<PoolableObject>();
            poolItem.InitData(detail, isUIPrefab);
            return poolItem;
        }


        /// <summary>
        /// 判定缓冲池内是实例
        /// </summary>
        internal static int GetLoadedNums(string itemID)
        {
            // Counts every instance of the id, prepared plus shown. For example, 3 prepared and 2
            // shown give 5, and an id with neither gives 0.
            int amount = 0;
            if (m_Prepares.ContainsKey(itemID))
                amount = m_Prepares[itemID].Count;
            if (!m_Shows.ContainsKey(itemID)) return amount;
            return amount + m_Shows[itemID].Count;
        }


        /// <summary>
        /// Runs from PoolManager.Tick once a second. When CheckDirtyPrefabs returns false it has
        /// already removed that id from m_DirtyIDs, so i is not advanced and the loop reads the
        /// element that shifted into its place.
        /// </summary>
        internal static void Update()
        {
            if (!m_IsDirty) return;
            m_IsDirty = false;

            int i = 0;
            bool check = false;
            while (i < m_DirtyIDs.Count)
            {
                check = CheckDirtyPrefabs(m_DirtyIDs[i]);
                m_IsDirty |= check;
                if (check) i++;
            }
        }

        /// <summary>
        /// Destroys the oldest prepared instances of one id, one at a time, while the front one has
        /// been pooled at least RemoveTime seconds and the total is still over maxPoolSize. It
        /// returns true only if the id is still over the limit, which leaves it queued for the next
        /// tick. Example: with a max of 10, 12 prepared and only the oldest aged 5 s or more, one
        /// is destroyed, the next is younger, so 11 remain and it returns true.
        /// </summary>
        private static bool CheckDirtyPrefabs(string id)
        {
            // Shown instances cannot be trimmed, so when nothing is prepared the id is dropped
            // from the queue even if it is still over the limit.
            if (!m_Prepares.ContainsKey(id) || m_Prepares[id] == null || m_Prepares[id].Count <= 0)
            {
                m_DirtyIDs.Remove(id);
                return false;
            }

            // The limit is read from the detail of the front prepared instance.
            int maxPoolSize = m_Prepares[id][0].data.maxPoolSize;
            // The time is taken once, so every age in this pass is measured against the same
            // moment.
            float time = Time.realtimeSinceStartup;

            int i = 0;
            // i is 0 whenever this loop runs, so each pass inspects the current front of the list;
            // the else branch ends the loop.
            while (i <= 0)
            {
                if (!m_Prepares.ContainsKey(id) || m_Prepares[id] == null || m_Prepares[id].Count <= 0)
                {
                    m_DirtyIDs.Remove(id);
                    return false;
                }

                if (time - m_Prepares[id][i].inPoolTime >= RemoveTime)
                {
                    Object.Destroy(m_Prepares[id][0].gameObject);
                    m_Prepares[id].RemoveAt(0);
                    if (m_Prepares[id].Count <= 0)
                    {
                        m_Prepares[id].Clear();
                        m_Prepares.Remove(id);
                    }
                    // Stops as soon as the total is back within the limit, so no more than the
                    // excess is destroyed.
                    if (maxPoolSize >= GetLoadedNums(id))
                    {
                        m_DirtyIDs.Remove(id);
                        return false;
                    }
                }
                else
                {
                    i++;
                    break;
                }
            }

            if (maxPoolSize >= GetLoadedNums(id))
            {
                m_DirtyIDs.Remove(id);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Queues an id only once for trimming; repeated calls just raise the flag again.
        /// </summary>
        internal static void SetDirty(string id)
        {
            m_IsDirty = true;
            if (m_DirtyIDs.Contains(id)) return;
            m_DirtyIDs.Add(id);
        }
    }
}
