/*
 * Shows a "+N" gold popup that adds up pickups arriving close together and hides itself when its
 * timer runs out. Update must be called with the elapsed time to drive that timer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
    public class Ctrl_PlayerGetGold
    {

        public GameObject go;
        public Text TextPGGold { get; set; }

        /// <summary>
        /// Countdown. A negative value means idle, so Update does nothing until getGold sets it.
        /// </summary>
        float time = -1;

        int gold = 0;

        public Ctrl_PlayerGetGold(GameObject go)
        {
            this.go = go;
            FC.UIFormat(this, go);
            this.go.SetActive(false);
        }

        public void Update(float deltaTime)
        {
            if (time < 0) return;

            time -= deltaTime;
            if (time < 0)
            {
                gold = 0;
                go.SetActive(false);
            }
        }

        public void getGold(int gold)
        {
            // Example: getGold(5) then getGold(3) before the timer ends shows "+8". Each call
            // restarts the countdown at 2, and when it expires the total resets to 0.
            this.gold += gold;
            time = 2;

            TextPGGold.text = "+" + this.gold.ToString();

            go.SetActive(true);
        }

    }
}
