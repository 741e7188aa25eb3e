/*
 * Runs work on Unity's main thread for other threads. A lazily created singleton, kept across
 * scene loads, drains the static ListOfDispatchedMethods in Update. WaitForThreadEnd polls a
 * thread at the end of each frame and calls back on the main thread once the thread is no longer
 * alive. The static pause flag mirrors Unity's pause callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Threading;
using System.Collections.Generic;


namespace PRIDALIN
{
    public class ThreadManagerMonobehaviour:MonoBehaviour
    {


        /// <summary>
        /// Changed only by OnApplicationPause on this component, so it stays false until Instance
        /// has created the object.
        /// </summary>
        public static bool isApplicationPaused=false;
        void OnApplicationPause(bool paused){
                isApplicationPaused=paused;
        }




        static ThreadManagerMonobehaviour instance=null;
        /// <summary>
        /// The first read creates a GameObject, so that read has to happen on the main thread;
        /// later reads return the cached component.
        /// </summary>
        public static ThreadManagerMonobehaviour Instance{
            get{
                if(instance == null){
                    GameObject go=new GameObject("ThreadManagerMonobehaviour");
                    instance=go.AddComponent<ThreadManagerMonobehaviour>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }


        /// <summary>
        /// Actions queued here run once on the next Update. A thread adds under
        /// lock(ListOfDispatchedMethods), which Update also takes while it removes entries.
        /// </summary>
        public static List<System.Action> ListOfDispatchedMethods=new List<System.Action>();
        public void EmptyMethod(){}

        public void StringAssign(){
            string s="dsfdf";
        }

        void Update(){
           for(int i=0;i<ListOfDispatchedMethods.Count;i++){
                    System.Action action;
                    // The lock covers one read-and-remove at a time, so a thread may append
                    // between iterations.
                    lock(ListOfDispatchedMethods){
                        action=ListOfDispatchedMethods[i];
                        ListOfDispatchedMethods.RemoveAt(i);
                    }
                    // The action runs outside the lock, so it can queue further actions without
                    // deadlocking.
                    action();
            }
        }

        public delegate void ThreadCompleted();
        public void WaitForThreadEnd(Thread thread,ThreadCompleted threadCompleted){
            StartCoroutine(WaitForThreadEndActual(thread,threadCompleted));
        }
        /// <summary>
        /// The coroutine body runs synchronously up to its first yield, so for a thread that is not
        /// alive (finished or never started) the callback fires inside WaitForThreadEnd itself.
        /// </summary>
        private IEnumerator  WaitForThreadEndActual(Thread thread,ThreadCompleted threadCompleted)
        {
            while(thread.IsAlive){
                yield return new WaitForEndOfFrame();
            }
            threadCompleted();
        }


    }
}
