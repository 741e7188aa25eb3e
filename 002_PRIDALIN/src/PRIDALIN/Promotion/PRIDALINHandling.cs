using UnityEngine;

namespace PRIDALIN.Promotion
{
    public static class PRIDALINHandling
    {
        /// <summary>
        /// Puts the object under the "PRIDALIN" root, which is made once and kept across scenes.
        /// </summary>
        public static void MakeChildOfPRIDALIN(Transform t)
        {
            GameObject root = GameObject.Find("PRIDALIN");
            if (root == null)
            {
                root = new GameObject("PRIDALIN");
                Object.DontDestroyOnLoad(root);
            }
            t.parent = root.transform;
        }
    }
}
