// Stand-in for the app store's in-app billing (the Google Play / App Store purchase service the shop calls
// by product id). No store is reached: every purchase is answered unpaid, and restore lists nothing,
// unless a test itself calls SetPaid. Nothing in the game, the host or any setting calls SetPaid.
// Answers come a frame later, as a store's do. The store lives on a hidden object kept across scenes,
// so EngineHost.Reset gives a fresh one (nothing paid).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StoreBilling
{
    public class Billing : MonoBehaviour
    {
        static Billing instance;

        readonly List<string> paid = new List<string>();
        readonly Queue<Action> answers = new Queue<Action>();

        static Billing Store
        {
            get
            {
                if (instance == null) {
                    GameObject go = new GameObject("StoreBilling");
                    go.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Billing>();
                }
                return instance;
            }
        }

        public static void Connect()
        {
            Debug.Log("[Store] connected");
        }

        /// <summary>Buys one product; onResult(productId, paid) is called on the next frame.</summary>
        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            bool isPaid = Store.paid.Contains(productId);
            Debug.Log("[Store] purchase " + productId + (isPaid ? ": paid" : ": not paid"));
            Store.answers.Enqueue(() => onResult(productId, isPaid));
        }

        /// <summary>Restores earlier purchases; onResult gets the ids the store says are owned, on the next frame.</summary>
        public static void Restore(Action<string[]> onResult)
        {
            string[] ids = Store.paid.ToArray();
            Debug.Log("[Store] restore: " + ids.Length + " owned");
            Store.answers.Enqueue(() => onResult(ids));
        }

        /// <summary>FOR TESTS ONLY: this account has paid for the product: purchase answers paid, restore lists it.</summary>
        public static void SetPaid(string productId)
        {
            if (!Store.paid.Contains(productId)) {
                Store.paid.Add(productId);
            }
        }

        void Update()
        {
            int n = answers.Count;
            while (n-- > 0) {
                answers.Dequeue()();
            }
        }
    }
}
