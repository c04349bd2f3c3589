/*
 * Singleton component that owns the pool containers and drives trimming. Awake keeps it across
 * scene loads and has Tick call PoolController.Update every second. CreatePool registers pool
 * settings. The UI container or the plain container is created by PoolController the first time an
 * instance of that kind is made.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraraNex.PoolManager
{
    public class PoolManager : MSingletonComponent<PoolManager>
    {
        private readonly float TickTime = 1f;
        internal RectTransform uiPool;
        internal Transform commonPool;

        protected override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(this);
            InvokeRepeating("Tick", TickTime, TickTime);
        }

        private void Tick()
        {
            PoolController.Update();
        }

        #region Global

        public void CreatePool(PoolContainer pool)
        {
            CreatePool(pool.items);
        }
        public void CreatePool(PoolDetail[] items)
        {
            // Entries are registered from last to first, and InitData ignores repeated ids, so for
            // a duplicated id the last entry in the array is the one kept.
            for (int i = items.Length - 1; i >= 0; --i)
            {
                PoolController.InitData(items[i]);
            }
        }
        internal void CreateUIPool()
        {
            if (uiPool != null) return;
            GameObject go = new GameObject("uiPool");
            uiPool = go.AddComponent<RectTransform>();
            Canvas canvas = go.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.pixelPerfect = true;

            CanvasScaler canvasScale = go.AddComponent<CanvasScaler>();
            canvasScale.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            // Scales with screen size from a 720 by 1280 reference. Because matchWidthOrHeight is
            // 0, it matches width.
            canvasScale.referenceResolution = new Vector2(720, 1280);
            canvasScale.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            canvasScale.matchWidthOrHeight = 0;
            uiPool.SetParent(transform);
            // The container is left inactive, so anything parented under it is not shown.
            go.SetActive(false);
        }

        internal void CreateCommonPool()
        {
            if (commonPool != null) return;
            GameObject go = new GameObject("commonPool");
            commonPool = go.transform;
            commonPool.SetParent(transform);
            go.SetActive(false);
        }

        #endregion
    }
}
