/*
 * Static screen helpers. These include reciprocals of the screen size and the aspect ratio, cached
 * on first read, plus an ideal aspect ratio read from a resource. TakeScreenShot renders a camera
 * into a texture, and FindRectFromQuad projects a quad to a pixel rectangle. TouchDragManager and
 * UIControls multiply pointer pixels by the reciprocals to get 0..1 screen coordinates.
 */
using UnityEngine;
using System;

namespace PRIDALIN
{
    public static class UI
    {

        public static float screenWidth{
            get{return Screen.width;}
        }
        public static float screenHeight{
            get{return Screen.height;}
        }
        /// <summary>
        /// Zero marks "not yet computed"; once set, the value is kept for the rest of the run even
        /// if Screen.height changes.
        /// </summary>
        static float _inverseScreenHeight=0;
        public static float inverseScreenHeight{
            get{
                if(_inverseScreenHeight==0){
                    _inverseScreenHeight=1f/Screen.height;
                }
                return _inverseScreenHeight;
            }
        }

         static float _inverseScreenWidth=0;
        public static float inverseScreenWidth{
            get{
                if(_inverseScreenWidth==0){
                    _inverseScreenWidth=1f/Screen.width;
                }
                return _inverseScreenWidth;
            }
        }

        /// <summary>
        /// Example: 1920x1080 gives 1920/1080 = 1.7777778, cached like the reciprocals above.
        /// </summary>
        static float _aspectRatio=0;
        public static float aspectRatio{
            get{
                if(_aspectRatio==0){
                    _aspectRatio=(float)Screen.width/(float)Screen.height;
                }
                return _aspectRatio;
            }
        }

        /// <summary>
        /// -1 marks "not yet loaded", since the two possible results are 0.75 and 1.3333334.
        /// </summary>
        static float _idealAspectRatio=-1;
        public static float idealAspectRatio{
            get{
                if(_idealAspectRatio==-1){
                    TextAsset t=Resources.Load<TextAsset>("PRIDALINData/GameOrientation");
                    string aspectRatioType = t.text;
                    Resources.UnloadAsset(t);
                    // The resource text goes through PlayerPrefsX.DecodeFrom64 and is parsed as an
                    // int; 0 selects 0.75 and any other integer 1.3333334. A missing resource or
                    // non-integer text throws here.
                    _idealAspectRatio = int.Parse(PlayerPrefsX.DecodeFrom64(aspectRatioType)) == 0? 0.75f : 1.3333334f;                    
                }
                return _idealAspectRatio;
            }
        }


        /// <summary>
        /// Renders the camera once into a screen-sized render texture and copies the pixels into a
        /// new RGB24 texture, which the caller owns and must destroy.
        /// </summary>
        public static Texture2D TakeScreenShot(Camera _camera)
        {
            RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
            Texture2D screenShotRT = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            Camera camera = _camera;
            camera.targetTexture = rt;
            camera.Render();
            // The target is cleared right after Render so the camera draws to the screen again.
            camera.targetTexture = null;
            // ReadPixels reads from the active render texture, so rt has to be active before the
            // copy.
            RenderTexture.active = rt;

            screenShotRT.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            screenShotRT.Apply();

            RenderTexture.active = null;
            UnityEngine.Object.Destroy(rt);

            return screenShotRT;
        }

        /// <summary>
        /// Returns the screen-pixel rectangle of a quad seen by an orthographic camera, centred on
        /// its projected position. Example: lossyScale.x 2, orthographicSize 5 and a screen 1080
        /// high give 2/10*1080 = 216 px wide.
        /// </summary>
        public static Rect FindRectFromQuad(this Transform transform, Camera cameraAssigned)
        {

            Transform t = transform;
            Vector3 scale = t.lossyScale;
            float cameraSize = cameraAssigned.orthographicSize;

            Vector3 positionInPixels = cameraAssigned.WorldToScreenPoint(t.position);
            Rect screenPointRect=new Rect(0,0,0,0);

            screenPointRect.y = positionInPixels.y;
            // Both sides scale by screen height because orthographicSize is half the view height
            // in world units.
            screenPointRect.width = scale.x/(2*cameraSize) * screenHeight;
            screenPointRect.height = scale.y/(2*cameraSize) * screenHeight;

            screenPointRect.x = positionInPixels.x - screenPointRect.width/2f;
            screenPointRect.y = positionInPixels.y - screenPointRect.height/2f;

            // Any non-zero z rotation swaps width and height and re-centres the rect.
            if(transform.eulerAngles.z!=0){

                float w= screenPointRect.width;
                screenPointRect.width = screenPointRect.height;
                screenPointRect.height = w;

                screenPointRect.x = positionInPixels.x - screenPointRect.width/2f;
                screenPointRect.y = positionInPixels.y - screenPointRect.height/2f;


            }
            return screenPointRect;

        }
    }

   
}
