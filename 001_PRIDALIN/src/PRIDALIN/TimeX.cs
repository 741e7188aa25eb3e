/*
 * Holds 256 time-scale factors, all set to 1 on the first read of timeScale; callers index the
 * array and may overwrite entries.
 */
using UnityEngine;

namespace PRIDALIN
{
    public class TimeX
    {
        static float[] _timeScale=new float[256];
        public static float[] timeScale{
            get{
                if(!istimeInitDone){
                    // Set before normalizing because NormalizeAllTimeScales writes through this
                    // property, which would otherwise re-enter it.
                    istimeInitDone = true;
                    NormalizeAllTimeScales();
                }
                return _timeScale;
            }
        }
        static bool istimeInitDone=false;
        public static void NormalizeAllTimeScales(){
            for(int i=0;i<_timeScale.Length;i++){
                timeScale[i]=1f;
            }
        }
    }

}
