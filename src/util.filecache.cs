/*
 * Caches downloaded files on disk under persistentDataPath/FileCache. The fileDir file holds a
 * JSON map from each URL to a GUID file name in the files folder. Get(url, string) returns a
 * cached path, or downloads the file, stores it and returns the new path. The byte, Texture2D and
 * Sprite overloads each wrap the one before, and the index is re-read from disk on every access.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

public class FileCache : MonoBehaviour
{
    static string fileCacheRoot
    {
        get
        {
            var root = new DirectoryInfo(Application.persistentDataPath + "/FileCache");
            if (!root.Exists)
            {
                root.Create();
            }
            return root.FullName;
        }
    }

    static FileInfo fileDir { get { return new FileInfo(fileCacheRoot + "/fileDir"); } }

    static string filesRoot
    {
        get
        {
            var root = new DirectoryInfo(fileCacheRoot + "/files");
            if (!root.Exists)
            {
                root.Create();
            }
            return root.FullName;
        }
    }

    /// <summary>
    /// Writing the map also deletes every file in the files folder that the map doesn't name, so a
    /// replaced entry's old file is removed.
    /// </summary>
    static Dictionary<string, string> fileDic
    {
        get
        {
            Dictionary<string, string> dic = null;
            if (fileDir.Exists)
            {
                using (var r = fileDir.OpenText()) dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(r.ReadToEnd());
            }
            if (dic == null)
            {
                dic = new Dictionary<string, string>();
            }
            return dic;
        }
        set
        {
            using (var w = fileDir.CreateText()) w.Write(JsonConvert.SerializeObject(value));
            var dir = new DirectoryInfo(filesRoot);
            var names = new List<string>();
            foreach (var file in dir.GetFiles())
            {
                names.Add(file.Name);
            }
            foreach (var v in value)
            {
                names.Remove(v.Value);
            }
            foreach (var name in names)
            {
                File.Delete(filesRoot + "/" + name);
            }
        }
    }

    static string Set(string key, byte[] bytes)
    {
        var name = System.Guid.NewGuid().ToString();
        var path = filesRoot + "/" + name;
        File.WriteAllBytes(path, bytes);

        // Empty downloads are written but not indexed, so the next index write deletes them.
        if (bytes.Length > 0)
        {
            var dic = fileDic;
            dic[key] = name;
            fileDic = dic;
        }

        return path;
    }

    public static void Get(string url, System.Action<string> action)
    {
        var dic = fileDic;
        var path = filesRoot + "/";
        // With no entry, path stays the files folder itself, which File.Exists reports as false,
        // so the file is downloaded.
        if (!string.IsNullOrEmpty(url) && dic.ContainsKey(url))
        {
            path += dic[url];
        }
        if (File.Exists(path))
        {
            if (action != null) action(path);
        }
        else
        {
            // With a null action the response is dropped and nothing is cached.
            UnityWebRequestHelper.Get(url, (res) => { if (action != null) action(Set(url, res.downloadHandler.data)); });
        }

    }

    public static void Get(string url, System.Action<byte[]> action)
    {
        Get(url, (path) => { if (action != null) action(File.ReadAllBytes(path)); });
    }

    public static void Get(string url, System.Action<Texture2D> action)
    {
        // LoadImage resizes the 0×0 texture to the image's size.
        Get(url, (bytes) => { if (action != null) { var tex = new Texture2D(0, 0); tex.LoadImage(bytes); action(tex); } });
    }

    public static void Get(string url, System.Action<Sprite> action)
    {
        // A pivot of Vector2.zero puts the sprite's origin at its bottom-left corner.
        Get(url, (texture) => { if (action != null) action.Invoke(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero)); });
    }
}
