/*
 * Checks the object pool: containers that register prefabs, and spawning, removing, reusing,
 * preloading and trimming of pooled instances. Register wakes a PoolContainer with one PoolDetail,
 * just as a scene would. The tests then read PoolController.GetLoadedNums and the instances
 * themselves to see what was made, returned, reset or destroyed. Error and warning lines are read
 * back from Player.log.
 */
using BraraNex.PoolManager;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PoolTests : Game
    {
        // A container woken with one detail, as a scene would wake it.
        static void Register(PoolDetail detail)
        {
            var go = new GameObject("Container");
            // m_Items has to be set while the object is inactive, so the container finds it when
            // it wakes on activation.
            go.SetActive(false);
            go.AddComponent<PoolContainer>().m_Items = new[] { detail };
            go.SetActive(true);
        }

        static GameObject Prefab(string name)
        {
            // The prefab is kept inactive so it does nothing of its own in the scene.
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        [Fact]
        public void Container_RegistersPrefabs_AndIsGoneAfterStart()
        {
            LoadGame();
            // The container object is gone once its prefabs are registered.
            Assert.Null(GameObject.Find("PoolContainer"));
            foreach (var id in new[] { "UI_ShopCell", "UI_ShopTable", "UI_TIP", "UIJumpGold", "UIJumpScorePrefab" })
                Assert.Equal(1, PoolController.GetLoadedNums(id));
        }

        [Fact]
        public void SpawnAndRemove_ReuseTheSameInstance_AtRest()
        {
            LoadGame();
            Transform parent = Find("HUD").transform;
            // Spawn gives the object the parent it is passed and makes it active.
            GameObject tip = Pool.Spawn("UI_TIP", parent);
            Assert.Same(parent, tip.transform.parent);
            Assert.True(tip.activeInHierarchy);
            tip.transform.localPosition = new Vector3(5, 5, 0);
            Pool.Remove(tip);
            Assert.False(tip.activeSelf);
            // Remove deactivates the object and moves it out from under the parent it had.
            Assert.NotSame(parent, tip.transform.parent);
            Assert.Same(tip, Pool.Spawn("UI_TIP", parent));
            // Reuse returns the same object, with its local position set back to zero and still
            // one loaded.
            Assert.Equal(Vector3.zero, tip.transform.localPosition);
            Assert.Equal(1, PoolController.GetLoadedNums("UI_TIP"));
        }

        [Fact]
        public void EmptyOrUnknownId_LogsError()
        {
            LoadGame();
            Assert.Null(Pool.Spawn(""));
            Assert.Null(Pool.Spawn("Nope"));
            // Each of the three bad calls adds one error, in call order.
            Pool.Remove(null);
            Assert.Equal(new[] { "[Error] ID为空，无法生成缓冲池对象", "[Error] 不存在当前缓冲ID Nope", "[Error] 需要放入缓冲池中的gameobject是空对象" },
                Player.log.FindAll(l => l.StartsWith("[Error]")));
        }

        [Fact]
        public void Remove_UnpooledObject_DestroysIt_AndSecondRemoveIsIgnored()
        {
            LoadGame();
            var stray = new GameObject("Stray");
            Pool.Remove(stray);
            // The destroy only takes effect after a frame, so the test steps once before checking.
            Player.Step();
            Assert.True(stray == null);
            Assert.Contains(Player.log, l => l.StartsWith("[Warning] GameObject Stray"));
            GameObject tip = Pool.Spawn("UI_TIP", Find("HUD").transform);
            tip.transform.localScale = Vector3.one * 2;
            Pool.Remove(tip);
            // A second Remove of an object that is already pooled neither adds it twice nor
            // destroys it.
            Pool.Remove(tip);
            Assert.Equal(1, PoolController.GetLoadedNums("UI_TIP"));
            Assert.Same(tip, Pool.Spawn("UI_TIP"));
            // Spawning without a parent still restores the recorded scale.
            Assert.Equal(Vector3.one, tip.transform.localScale);
        }

        [Fact]
        public void Preload_FillsInBatches_UpToTheWantedCount()
        {
            // 7 wanted, 3 a batch, 0.5 s apart: 3, 6, then 9.
            Register(PoolDetail.SetData("Dot", Prefab("Dot"), 10, true, 7, 0.5f, 0f, 3, false));
            // Nothing is made before the first frame runs.
            Assert.Equal(0, PoolController.GetLoadedNums("Dot"));
            Player.Run(0.1f);
            Assert.Equal(3, PoolController.GetLoadedNums("Dot"));
            Player.Run(0.5f);
            Assert.Equal(6, PoolController.GetLoadedNums("Dot"));
            Player.Run(3f);
            // Batches stay whole, so 7 wanted gives 9, still under the maximum of 10.
            Assert.Equal(9, PoolController.GetLoadedNums("Dot"));
            // The helper object used during preload is removed once it finishes.
            Assert.Null(GameObject.Find("Preload:Dot"));
        }

        [Fact]
        public void OverMaximum_PooledInstancesTrimmed_AfterFiveSeconds()
        {
            // The third argument, 2, is the maximum kept loaded.
            Register(PoolDetail.SetData("Dot", Prefab("Dot"), 2, false, 0, 1f, 0f, 1, false));
            var parent = new GameObject("Parent").transform;
            var dots = new GameObject[4];
            for (int i = 0; i < 4; i++) dots[i] = Pool.Spawn("Dot", parent);
            for (int i = 0; i < 3; i++) Pool.Remove(dots[i]);
            Player.Run(4.5f);
            // At 4.5 s, three pooled plus one out still count as 4.
            Assert.Equal(4, PoolController.GetLoadedNums("Dot"));
            Player.Run(1.5f);
            // Only pooled ones go, oldest first; the one still out counts toward the maximum.
            Assert.Equal(2, PoolController.GetLoadedNums("Dot"));
            Assert.True(dots[0] == null && dots[1] == null && dots[2] != null && dots[3] != null);
        }

        [Fact]
        public void PooledSprite_TakesNewColour_EachTimeItComesOut()
        {
            LoadDemo();
            Do("tap SpawnSprite");
            var sprite = Get<SpriteRenderer>("Sprites/PoolTest(Clone)");
            Color first = sprite.color;
            Do("tap RemoveSprite");
            // Removing the sprite takes it out of the scene.
            Assert.False(Shown("Sprites/PoolTest(Clone)"));
            Do("tap SpawnSprite");
            Assert.Same(sprite, Get<SpriteRenderer>("Sprites/PoolTest(Clone)"));
            // The same renderer comes back with a different colour.
            Assert.NotEqual(first, sprite.color);
        }
    }
}
