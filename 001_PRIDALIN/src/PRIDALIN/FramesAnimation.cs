using UnityEngine;

namespace PRIDALIN
{
    /// <summary>
    /// Shows Frames one after another on this object's renderer, FramesPerSecond of them a second,
    /// starting again from the first after the last.
    /// </summary>
    public class FramesAnimation : MonoBehaviour
    {
        public Texture[] Frames;
        public float FramesPerSecond = 15;

        int currentFrame;
        float timeOnFrame;
        bool isPlaying;

        public void StartAnimation()
        {
            currentFrame = 0;
            timeOnFrame = 0;
            isPlaying = true;
            ShowFrame();
        }

        void Update()
        {
            if (!isPlaying || Frames.Length == 0)
            {
                return;
            }
            timeOnFrame += Time.deltaTime;
            if (timeOnFrame >= 1f / FramesPerSecond)
            {
                timeOnFrame -= 1f / FramesPerSecond;
                currentFrame = (currentFrame + 1) % Frames.Length;
                ShowFrame();
            }
        }

        void ShowFrame()
        {
            if (Frames.Length > 0)
            {
                GetComponent<Renderer>().material.mainTexture = Frames[currentFrame];
            }
        }
    }
}
