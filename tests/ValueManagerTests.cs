/*
 * Checks ValueManager's start-up effects on gravity and the path list, its level length lookup,
 * test path spawning and when the sign-in prompt opens. Set writes private instance fields of the
 * live ValueManager.Instance by reflection, so a test can replace data such as m_LevelDetails that
 * has no setter. If a field name is misspelled, GetField returns null and the SetValue call
 * throws.
 */
using System;
using System.Reflection;
using BraraNex.PoolManager;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ValueManagerTests : Game
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static void Set(string field, object value) =>
            typeof(ValueManager).GetField(field, Private).SetValue(ValueManager.Instance, value);

        [Fact]
        public void Awake_SetsGravityAndPathActiveList()
        {
            LoadGame();
            Assert.Equal(new Vector3(0, -9.81f, 0), Physics.gravity);
            ValueManager.Instance.gravity = 100;
            // Cloning the object runs Awake again with gravity set to 100; the expected y of
            // -109.81 is -9.81 minus 100.
            var values = UnityEngine.Object.Instantiate(ValueManager.Instance.gameObject).GetComponent<ValueManager>();
            Assert.Equal(-109.81f, Physics.gravity.y, 3);
            // The clone's dictionary must hold exactly two entries: jump at 2 and boost at 4.
            Assert.Equal(2, values.pathActiveList.Count);
            Assert.Equal(2, values.pathActiveList["jump"]);
            Assert.Equal(4, values.pathActiveList["boost"]);
        }

        [Fact]
        public void GetLevelLength_KeepsTheLargestDeepUpToTheLevelsRange()
        {
            LoadGame();
            ValueManager values = ValueManager.Instance;
            // With the scene's own level data, level 5 gives 3 and level 6 gives 5.
            Assert.Equal(3, values.GetLevelLength(5));
            Assert.Equal(5, values.GetLevelLength(6));
            Set("m_LevelDetails", new[]
            {
                new LevelDetail { levels = new Vector2(1, 5), deep = 2 },
                new LevelDetail { levels = new Vector2(6, 10), deep = 4 },
                new LevelDetail { levels = new Vector2(11, 20), deep = 3 },
            });
            // With the replaced table, level 1 falls in 1-5 and gives 2. Level 15 gives 4 even
            // though its own range has 3, because the larger deep from 6-10 is kept. Level 21 lies
            // past every range and still gives 4.
            Assert.Equal(2, values.GetLevelLength(1));
            Assert.Equal(4, values.GetLevelLength(15));
            Assert.Equal(4, values.GetLevelLength(21));
        }

        [Fact]
        public void SpawnTestPath_SpawnsAPooledPathOnlyInTestMode()
        {
            LoadGame();
            ValueManager values = ValueManager.Instance;
            Transform parent = new GameObject("Paths").transform;
            var prefab = new GameObject("PathPrefab");
            prefab.SetActive(false);
            // The pool is built from an inactive prefab under the name PathA, and the spawned
            // object must carry that name.
            MSingletonComponent<PoolManager>.Instance.CreatePool(new[] { PoolDetail.SetData("PathA", prefab) });
            Set("m_TestPathPoolName", new[] { "PathA" });
            // useTestPath is still false here, so nothing spawns.
            Assert.Null(values.SpawnTestPath(Vector3.one, parent));
            values.useTestPath = true;
            GameObject path = values.SpawnTestPath(new Vector3(1, 2, 3), parent);
            Assert.Equal("PathA", path.name);
            Assert.Same(parent, path.transform.parent);
            Assert.Equal(new Vector3(1, 2, 3), path.transform.position);
            // The spawn sits at the given world position, tilted -45 degrees about x relative to
            // its parent.
            Assert.Equal(Quaternion.Euler(-45, 0, 0), path.transform.localRotation);
            Set("m_TestPathPoolName", new string[0]);
            // An empty name list also gives null, even with test mode on.
            Assert.Null(values.SpawnTestPath(Vector3.one, parent));
        }

        [Fact]
        public void OpenSignin_OpensForAReturningPlayerOncePerRun()
        {
            GlobalValue.SetIsFirstGame();
            LoadGame();
            Assert.True(Shown("Panel_SignIn"));
            Do("tap Panel_SignIn/Close");
            // Once the panel is closed, another OpenSignin in the same run must leave it closed.
            ValueManager.Instance.OpenSignin();
            Player.Run(1f);
            Assert.False(Shown("Panel_SignIn"));
        }

        [Fact]
        public void OpenSignin_WaitsADayAfterTheLastSignIn()
        {
            GlobalValue.SetIsFirstGame();
            // A sign-in an hour ago keeps the panel shut at load; moving the saved date 25 hours
            // back lets OpenSignin show it.
            PlayerPrefs.SetString("Signin Date", DateTime.Now.AddHours(-1).ToString());
            LoadGame();
            Assert.False(Shown("Panel_SignIn"));
            PlayerPrefs.SetString("Signin Date", DateTime.Now.AddHours(-25).ToString());
            ValueManager.Instance.OpenSignin();
            Player.Run(1f);
            Assert.True(Shown("Panel_SignIn"));
        }
    }
}
