/*
 * Shows up to two bullet marks on a tutorial screen. Init caches two child sprites and resets
 * them. Each SetShootSign call counts one shot and switches the matching sprite to the shot image,
 * and ResetShootSign clears the count and both images. Init must run before either of the other
 * methods, which use the cached sprites.
 */
using UnityEngine;

namespace Sniper.Tutorial
{
    public class BulletShootSign : MonoBehaviour
    {
        const string strBulletShootSignName = "zidan_01";
        const string strUnBulletShootSignName = "zidan_02";

        private UISprite sprShootSign1;
        private UISprite sprShootSign2;

        private int shootSignTimes;

        public void Init()
        {
            Transform thisTransform = transform;

            sprShootSign1 = thisTransform.Find("ShootSign 1").GetComponent<UISprite>();
            sprShootSign2 = thisTransform.Find("ShootSign 2").GetComponent<UISprite>();

            ResetShootSign();
        }

        public void SetShootSign()
        {
            // Only the first and second calls change a sprite. Later calls only raise the counter,
            // so both marks stay lit until ResetShootSign sets the count back to 0.
            ++shootSignTimes;
            
            if (shootSignTimes == 1)
            {
                sprShootSign1.spriteName = strBulletShootSignName;
            }

            else if (shootSignTimes == 2)
            {
                sprShootSign2.spriteName = strBulletShootSignName;
            }
        }

        public void ResetShootSign()
        {
            shootSignTimes = 0;

            sprShootSign1.spriteName = strUnBulletShootSignName;
            sprShootSign2.spriteName = strUnBulletShootSignName;
        }
    }
}
