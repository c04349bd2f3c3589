/*
 * Runs timed preloading for one pool setting. PoolPreload creates a child object named after the
 * id under the PoolManager and gives it a PreloadMono. That component's coroutine waits
 * preloadDelay, then creates preloadOnce instances per step until the id's total reaches
 * preloadNums. At the end it destroys its own object and removes its PoolPreload from
 * PoolController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BraraNex.PoolManager
{
    internal class PoolPreload
    {
        private PoolDetail m_Detail;
        private PreloadMono m_Preload;

        internal void StartPreload(PoolDetail detail)
        {
            m_Detail = detail;
            if (m_Detail.usePreload)
            {
                GameObject go = new GameObject("Preload:" + m_Detail.id);
                go.transform.SetParent(MSingletonComponent<PoolManager>.Instance.transform);
                m_Preload = go.AddComponent<PreloadMono>();
                m_Preload.CreateCoroutine(m_Detail, this);
            }
        }
    }
    internal class PreloadMono : MonoBehaviour
    {
        private float m_WaitTime;
        private PoolDetail m_Detail;
        private PoolPreload m_PoolPreload;

        internal void CreateCoroutine(PoolDetail detail, PoolPreload poolPreload)
        {
            m_PoolPreload = poolPreload;
            m_Detail = detail;
            m_WaitTime = m_Detail.preloadBetweenDelay;
            if (m_WaitTime <= 0)
            {
                m_WaitTime = 0.017f;
            }
            StartCoroutine(Preload());
        }

        private IEnumerator Preload()
        {
            // The waits use real time, so Time.timeScale does not affect them.
            yield return new WaitForSecondsRealtime(m_Detail.preloadDelay);
            int preloadNums = m_Detail.preloadNums <= 0 ? 1 : m_Detail.preloadNums;
            // Shown instances count toward the target too, and batches can overshoot. A target of
            // 10 with 3 per step gives 3, 6, 9 and then 12; any instances beyond maxPoolSize mark
            // the id dirty in Preload and are trimmed later.
            while (preloadNums > PoolController.GetLoadedNums(m_Detail.id))
            {
                for (int i = m_Detail.preloadOnce - 1; i >= 0; --i)
                {
                    PoolController.Preload(m_Detail);
                }
                yield return new WaitForSecondsRealtime(m_WaitTime);
            }
            StopCoroutine(Preload());
            Destroy(gameObject);
            PoolController.RemovePreload(m_PoolPreload);
        }
    }
}
