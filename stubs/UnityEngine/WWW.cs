// Stand-in for the Unity engine: downloads and asset bundles (see Engine.cs).
using System;
using System.IO;
using System.Net;

namespace UnityEngine
{
    /// <summary>Reads a file:// URL or a plain path, or fetches an http:// URL through System.Net, so
    /// that the proxy setting applies. It is done when constructed; error tells what failed.</summary>
    public class WWW : IDisposable
    {
        private AssetBundle _assetBundle;

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    using (WebResponse response = WebRequest.Create(url).GetResponse())
                    using (MemoryStream data = new MemoryStream())
                    {
                        response.GetResponseStream().CopyTo(data);
                        bytes = data.ToArray();
                    }
                }
                else
                {
                    string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
                    bytes = File.ReadAllBytes(path.StartsWith("//") ? path.Substring(1) : path);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public AssetBundle assetBundle
        {
            get
            {
                if (_assetBundle == null && bytes != null)
                {
                    _assetBundle = new AssetBundle(bytes);
                }
                return _assetBundle;
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A bundle's bytes are one TextAsset, or a prefab when they start with "#prefab".</summary>
    public class AssetBundle
    {
        internal AssetBundle(byte[] bytes)
        {
            TextAsset asset = new TextAsset(bytes);
            mainAsset = asset.text.StartsWith(Engine.PrefabMark) ? (Object)Engine.LoadPrefab(asset.text) : asset;
        }

        public Object mainAsset { get; private set; }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public class TextAsset : Object
    {
        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] bytes { get; private set; }

        public string text
        {
            get { return new StreamReader(new MemoryStream(bytes)).ReadToEnd(); }
        }
    }
}
