// Stand-in for the YooAsset resource package: one package per name, initialised for a play mode, loading
// by name the assets that the host registers as its built package (YooAssets.AddBuilt).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace YooAsset
{
    public enum EPlayMode
    {
        EditorSimulateMode,
        OfflinePlayMode
    }

    public static class YooAssets
    {
        static readonly Dictionary<string, ResourcePackage> s_Packages = new Dictionary<string, ResourcePackage>();
        internal static readonly Dictionary<string, Object> s_Built = new Dictionary<string, Object>();

        // Host: an asset of the built package; objects made here are assets, not scene objects.
        public static void AddBuilt(string location, Func<Object> make)
        {
            Runtime.s_Asset = true;
            s_Built[location] = make();
            Runtime.s_Asset = false;
        }

        public static ResourcePackage TryGetPackage(string packageName) => s_Packages.GetValueOrDefault(packageName);

        public static ResourcePackage CreatePackage(string packageName)
        {
            var package = new ResourcePackage();
            s_Packages.Add(packageName, package);
            return package;
        }
    }

    public class ResourcePackage
    {
        bool m_Ready;

        public IEnumerator InitializeAsync(EPlayMode playMode)
        {
            m_Ready = true;
            yield break;
        }

        public AssetHandle LoadAssetSync<T>(string location) where T : Object
        {
            if (!m_Ready)
            {
                throw new InvalidOperationException("package not initialised");
            }
            return new AssetHandle { AssetObject = YooAssets.s_Built.GetValueOrDefault(location) as T };
        }
    }

    public class AssetHandle
    {
        public Object AssetObject { get; internal set; }
    }
}
