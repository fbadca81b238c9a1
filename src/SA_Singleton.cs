/*
 * A lazy per-type singleton base for MonoBehaviours. Instance returns the cached T if there is
 * one. Otherwise it finds a T in the scene, or else creates a GameObject named after the type and
 * adds T.
 */
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
        private static T _instance;
        private static bool applicationIsQuitting = false;

        [System.Obsolete("instance is deprectaed, plase use Instance instaed")]
        public static T instance  { get { return Instance; }}

        public static T Instance
        {
                get
                {
                        // The flag is static for each T and is never reset. Once any T is
                        // destroyed or the application quits, Instance returns null for the rest
                        // of the run instead of creating a new object.
                        if (applicationIsQuitting) {
                                return null;
                        }
                        // Instance required for the first time, we look for it
                        if(_instance == null)
                        {
                                _instance = FindObjectOfType(typeof(T)) as T;
					
                                // Object not found, we create a new one
                                if(_instance == null)
                                {
                                        _instance = new GameObject().AddComponent<T>();
                                        _instance.gameObject.name = _instance.GetType().Name;
                                }
                        }

                        return _instance;
                }
        }

        public static bool HasInstance {
                get {
                        return !IsDestroyed;
                }
        }

        /// <summary>
        /// This reads only the cached field and does not search the scene, so a T placed in the
        /// scene counts as destroyed until Instance is first read.
        /// </summary>
        public static bool IsDestroyed  {
                get {
                        return _instance == null;
                } 
        }

        protected virtual void OnDestroy() {
                _instance = null;
                applicationIsQuitting = true;
        }


        protected virtual void OnApplicationQuit() {
                _instance = null;
                applicationIsQuitting = true;
        }

}
