using UnityEngine;

namespace PRIDALIN.Promotion
{
    /// <summary>
    /// Base of the promotion's one-of-a-kind behaviours; each derived class keeps its own Instance.
    /// </summary>
    public class PRIDALINSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
    }
}
