using System;
using System.Collections.Generic;

namespace Sniper.Pool
{
    /// <summary>
    /// 可放入对象池的对象
    /// </summary>
    public interface IPoolable
    {
        /// <summary> 归还到池中时重置 </summary>
        void IReset();
        /// <summary> 池释放时销毁 </summary>
        void IDestory();
    }

    /// <summary>
    /// 对象池: 预先创建 initCount 个对象, 用尽时每次扩充 growCount 个
    /// </summary>
    public class ObjectPool<T> where T : class, IPoolable
    {
        /// <summary> 创建新对象的方法 </summary>
        public Func<T> NewObject;

        readonly int m_iInitCount;
        readonly int m_iGrowCount;
        readonly Stack<T> m_freeObjects = new Stack<T>();

        public ObjectPool(int initCount, int growCount)
        {
            m_iInitCount = initCount;
            m_iGrowCount = Math.Max(1, growCount);
        }

        public void Init()
        {
            Grow(m_iInitCount);
        }

        void Grow(int count)
        {
            for (int i = 0; i < count; i++)
            {
                m_freeObjects.Push(NewObject());
            }
        }

        public T Obtain()
        {
            if (m_freeObjects.Count == 0)
            {
                Grow(m_iGrowCount);
            }
            return m_freeObjects.Pop();
        }

        public void Free(T obj)
        {
            if (null == obj)
            {
                return;
            }
            obj.IReset();
            m_freeObjects.Push(obj);
        }
    }
}
