using System.Collections;
using UnityEngine;

namespace Sniper.Util
{
    /// <summary>
    /// 让不是 MonoBehaviour 的管理器 (BaseMgr) 也能起协程: 协程挂在一个常驻的物体上
    /// </summary>
    public class MonoHelper : MonoBehaviour
    {
        private static MonoHelper instance;

        public static void MyStartCoroutine(IEnumerator routine)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("MonoHelper");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<MonoHelper>();
            }
            instance.StartCoroutine(routine);
        }
    }
}
