/*
 * Gives a bullet shown in the UI its look from config. SetID finds the bullet entry by id, then
 * the material entry it refers to, loads that material, and assigns it to both the head and tail
 * renderers.
 */
using UnityEngine;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

//飞行在UI上的子弹
public class BulletUIBase : MonoBehaviour
{
    /// <summary> 飞行的弹头, 会替换材质 </summary>
    public GameObject bulletHead;
    /// <summary> 飞行的弹道 , 会替换材质 </summary>
    public GameObject bulletTail;

    /// <summary> 当前子弹信息 </summary>
    protected BulletCfgItem m_bulletInfo;

    public virtual void SetID(int id)
    {
        m_bulletInfo = GameData.Instance().ConfigFileMgr.BulletCfg.Dict[id];
        // A null config entry stops the method before any material lookup.
        if(m_bulletInfo == null) { return; }
        int matId = m_bulletInfo.m_MatId;
        string matName = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[matId].m_Name;
        Material mat = AssetsFileDataMgr.LoadMat(matName);

        // Head and tail receive the same material, and each must carry a MeshRenderer.
        if ((null != bulletHead))
        {
            bulletHead.GetComponent<MeshRenderer>().material = mat;
        }
        if (null != bulletTail)
        {
            bulletTail.GetComponent<MeshRenderer>().material = mat;
        }
    }
}
