/*
 * Chooses the look of a single bullet hole from the target's material and keeps the hole drawn
 * over the target face. The child "BulletHole", its MeshRenderer and the "Custom/TargetFlash"
 * shader are looked up on the first SetMaterial call and cached.
 */
using UnityEngine;

/// <summary> 子弹弹孔 </summary>
public class BulletHole : MonoBehaviour {

    /// <summary> 弹孔材质 </summary>
    public Material[] mat_BulletHole;

    /// <summary> 弹孔对象 </summary>
    private GameObject gBulletHole;
    private MeshRenderer meshRenderer;

    /// <summary> 靶子弹孔透明背板 </summary>
    private Shader shaderTarget;
    //弹孔材质区分
    private int MetalCount = 4; //0-3 金属弹孔
    /// <summary>
    /// The int form of Random.Range excludes its max, so metal picks index 0 to 3 and wood picks 4
    /// to 7. mat_BulletHole therefore needs at least 8 entries.
    /// </summary>
    private int WoodinessCount = 8; //4-7 木质弹孔

    public void SetMaterial(TargetBase.TargetMaterial targetMaterial)
    {
        if (null == gBulletHole)
        {
            gBulletHole = transform.Find("BulletHole").gameObject;
        }
        if (null == meshRenderer)
        {
            meshRenderer = gBulletHole.GetComponent<MeshRenderer>();
        }
        if (null == shaderTarget)
        {
            shaderTarget = Shader.Find("Custom/TargetFlash");
        }

        #region 靶子子弹击中特效
        if (null != meshRenderer)
        {
            //0-3 金属弹孔  4-7 木质弹孔
            int randomIndex = 0;
            // Any other target material leaves randomIndex at 0, which is the first metal
            // material.
            switch (targetMaterial)
            {
                case TargetBase.TargetMaterial.Metal:
                    randomIndex = UnityEngine.Random.Range(0, MetalCount);
                    break;
                case TargetBase.TargetMaterial.Woodiness:
                    randomIndex = UnityEngine.Random.Range(MetalCount, WoodinessCount);
                    break;
            }
            meshRenderer.material = mat_BulletHole[randomIndex];
        }

        if (null != shaderTarget) //弹孔效果覆盖了靶纸 , 材质渲染顺序加1 , 解决查看靶纸详情的时候显示弹孔的Bug
        {
            // This sets the render queue of the renderer's own material instance to one above the
            // shader's queue, for example 3000 becomes 3001, so the hole draws after the target
            // surface.
            meshRenderer.material.renderQueue = shaderTarget.renderQueue + 1;
        }
        #endregion
    }
}
