using System.Collections;
using UnityEngine;
using YooAsset;

/// <summary>
/// Readies the YooAsset package and loads its assets by name.
/// </summary>
public class ResLoadMgr
{
    private const string PackageName = "DefaultPackage";

    private ResourcePackage m_pPackage;

    public IEnumerator YooAssetInit(EPlayMode ePlayMode)
    {
        // The package made on the first launch is kept when the loading scene comes back.
        m_pPackage = YooAssets.TryGetPackage(PackageName) ?? YooAssets.CreatePackage(PackageName);
        yield return m_pPackage.InitializeAsync(ePlayMode);
    }

    public static T LoadRes<T>(string name) where T : Object
    {
        return Singleton<ResLoadMgr>.Instance.m_pPackage.LoadAssetSync<T>(name).AssetObject as T;
    }
}
