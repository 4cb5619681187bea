/*
 * Measures frames per second. Start records the start time, and Update counts frames. Once at
 * least 0.2 s of real time has passed, Update divides the count by the elapsed time, resets the
 * window and stores the rounded-up value in fpstext. Update must be called once per frame for the
 * count to be correct.
 */
using UnityEngine;
using UnityEngine.UI;

namespace hotfix {
    public class FPS {
        // 当需要刷新时间时，所需要的最小时间间隔。  
        const float m_UpdateShowDeltaTime = 0.2f;
        // 开始计时的时间值。  
        float m_LastUpdateShowTime = 0F;
        // 一段时间内更新的次数。  
        int m_FrameUpdate = 0;
        // FPS的值。  
        float m_FPS = 0;

        public string fpstext = "0";

        public void Start() {
            // Without this call, the first window is measured from time 0.
            m_LastUpdateShowTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// realtimeSinceStartup is not scaled by Time.timeScale, so the measurement keeps running
        /// when the game is slowed or paused.
        /// </summary>
        public void Update() {
            //循环次数加1  
            m_FrameUpdate++;

            //当大于指定的时间间隔时，重新计算  
            if (Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime) {
                //FPS计算公式= 帧数 / 间隔时间  
                m_FPS = m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime);
                //循环次数置为0  
                m_FrameUpdate = 0;
                //记录下此时的时间，作为参照  
                m_LastUpdateShowTime = Time.realtimeSinceStartup;
                // Rounded up, so 59.2 shows as 60. fpstext keeps its last value between windows.
                fpstext = Mathf.Ceil(m_FPS).ToString();
            }
        }
    }
}
