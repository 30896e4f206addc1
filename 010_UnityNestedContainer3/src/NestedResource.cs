/*
 * A disposable object with a settable name whose disposed flag is only a recorded value and can be
 * reset from outside.
 */
using System;

namespace UnityNestedContainer3
{
    class NestedResource : IDisposable
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private bool isDisposed;
        public bool IsDisposed
        {
            get { return isDisposed; }
            set { isDisposed = value; }
        }

        /// <summary>
        /// Only sets the flag, so the object stays usable and its name can still change afterwards.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
