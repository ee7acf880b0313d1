/*
 * Plays a randomly chosen night-creature sound after each random gap, timed by the elapsed time
 * passed to Update.
 */
using System;

namespace JalneLin
{
    class SoundFx
    {
        Random rand = new Random();
        float elapsed = 0.0f;
        float elapsedNext = 10.0f;
        public void Update(float elapsedTime)
        {
            string[] fxList = new string[]{
                    "NightAmbientCreatureOneShot_01",
                    "NightAmbientCreatureOneShot_02",
                    "NightAmbientCreatureOneShot_03",
                    "NightAmbientCreatureOneShot_04",
                    "NightAmbientCreatureOneShot_05",
                    "NightAmbientCreatureOneShot_06",
                    "NightAmbientCreatureOneShot_08"};
            this.elapsed += elapsedTime;
            // The first sound waits until more than 10 units have built up; later gaps are drawn
            // anew each time one fires.
            if (this.elapsed > this.elapsedNext)
            {
                this.elapsed = 0.0f;
                // The next gap falls in [0, 150); a NextDouble of 0.4 gives 60. Time past the old
                // gap is dropped when elapsed resets.
                this.elapsedNext = ((float)this.rand.NextDouble() * 150.0f);
                // Next(7) gives 0 to 6, one index per name in the list.
                JalneLin.PlaySound(fxList[this.rand.Next(7)]);
            }
        }
    }
}
