/*
 * Loads images and JSON text from Resources, a local cache folder or the web, and reports the
 * outcome through dispatched events. Read picks the source. Web loads run as coroutines and write
 * what they fetch into the folder named by GetLocalDataPath, so a later Read with check set can
 * find the file by its last path segment. A loaded image is kept for GetTexture, while text is
 * sent as the EventData of the completion event. Listeners must be attached before Read, because
 * Resources loads dispatch synchronously inside the call.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class UHttp : Welrotec.Core.Events.EventDispatcher
{
    /// <summary>
    /// Holds the last image loaded from any source; it is set before the completion event, so
    /// listeners can call GetTexture.
    /// </summary>
    private Texture texture;

    public UHttp() { }

    public static string EVENT_HTTP_LOADCOMPLETE = "http_locd_comleted";
    public static string EVENT_HTTP_ERROR = "http_locd_error";

    /// <summary>
    /// Type codes for Read; any other value starts no load.
    /// </summary>
    public static int image = 1;
    public static int json = 2;

    //检查本地是否存在 再读取

    public void Read(string FileName, int Type, bool check = true, bool isResources = false, string Path = null)
    {
        // Resources loads finish synchronously, so the completion event fires before Read returns.
        if (isResources)
        {
            if (Type == image)
            {
                ReadResourcesImage(FileName);
            }
            else if (Type == json)
            {
                ReadResourcesJSON(FileName);
            }
        }
        else if (check)
        {
            // The cache is keyed by the name after the last '/', so "img/a.png" is looked up as
            // "a.png" in the cache folder.
            if (Type == image)
            {
                if (CheckLocalFile(GetFileName(FileName, 2)))
                {
                    StartCoroutine(ReadLocalImage(GetFileName(FileName, 2)));
                }
                else
                {
                    StartCoroutine(ReadWebImage(Path, FileName));
                }
            }
            else if (Type == json)
            {
                if (CheckLocalFile(GetFileName(FileName, 2)))
                {
                    StartCoroutine(GetLocalTxt(GetFileName(FileName, 2)));
                }
                else
                {
                    StartCoroutine(GetWebTxt(Path, FileName));
                }
            }
        }
        else
        {
            // Without the cache check only JSON is handled: a given Path means a web fetch,
            // otherwise FileName is read from the cache folder as it stands.
            if (Type == json)
            {
                if (Path != null)
                { StartCoroutine(GetWebTxt(Path, FileName)); }
                else
                { StartCoroutine(GetLocalTxt(FileName)); }
            }
        }
    }

    private IEnumerator ReadWebImage(string Path, string FileName)
    {
        string Url = string.Empty;

        // An explicit Path is used as the prefix; otherwise a FileName containing "http" is taken
        // as a full URL, and any other name is appended to the image host and image folder.
        if (Path != null)
        {
            Url = Path + FileName;
        }
        else
        {
            if (FileName.IndexOf("http") == -1)
            {
                
                    Url = Constant.ImageServiceHost + GameData.getInstance().ImagesFilePath + FileName; }
            else
            {
                Url = FileName;
            }
        }

        WWW www = new WWW(Url);
        yield return www;
        // Success needs both no error and progress of at least 1.
        if (www.error == null && www.progress >= 1)
        {
            Texture2D webTexture = www.texture;
            // The texture is re-encoded as PNG before caching, so the cached bytes are PNG
            // whatever the downloaded format was.
            byte[] pngData = webTexture.EncodeToPNG();
            SaveImageToLocal(GetFileName(FileName, 2), pngData);
            texture = webTexture;
            dispatch(EVENT_HTTP_LOADCOMPLETE);
        }
        else
        {
            dispatch(EVENT_HTTP_ERROR);
        }
    }

    public void SaveImageToLocal(string fileName, byte[] pngData)
    {
        string filePath = GetLocalDataPath(); 
        if (!Directory.Exists(filePath))
        { Directory.CreateDirectory(filePath); }
        // GetLocalDataPath ends in '/', so the file name is appended directly.
        filePath += fileName; 
        File.WriteAllBytes(filePath, pngData);
    }

    private IEnumerator ReadLocalImage(string fileName)
    {
        string filePath = GetLocalDataPath();
        if (!Directory.Exists(filePath))
        { Directory.CreateDirectory(filePath); }
        filePath += fileName;

        WWW www = new WWW("file://" + filePath);
        yield return www;
        if (www.error == null && www.progress >= 1)
        {
            texture = www.texture;
            dispatch(EVENT_HTTP_LOADCOMPLETE);
        }
        else
        {
            dispatch(EVENT_HTTP_ERROR);
        }
    }

    private IEnumerator GetLocalTxt(string fileName)
    {
        string filePath = GetLocalDataPath();
        if (!Directory.Exists(filePath))
        { Directory.CreateDirectory(filePath); }

        filePath += fileName;

        WWW www = new WWW("file://" + filePath);
        yield return www;
        if (www.error == null && www.progress >= 1)
        {
            dispatch(EVENT_HTTP_LOADCOMPLETE, new Welrotec.Core.Events.EventData(www.text));
        }
        else
        { dispatch(EVENT_HTTP_ERROR); }
    }

    private IEnumerator GetWebTxt(string Path, string FileName)
    {
        string Url = string.Empty;

        // Same URL rules as ReadWebImage, but with the text host and config folder.
        if (Path != null)
        {
            Url = Path + FileName;
        }
        else
        {
            if (FileName.IndexOf("http") == -1)
            {
                
                    
                    Url = Constant.TxtServiceHost + GameData.getInstance().ConfigFilePath + FileName; }
            else
            {
                Url = FileName;
            }
        }

        WWW www = new WWW(Url);
        yield return www;
        if (www.error == null && www.progress >= 1)
        {
            // The cache name is taken from the full URL, so it is the segment after the last '/'
            // of Path plus FileName.
            SaveTxtToLocal(GetFileName(Url, 2), www.text);//保存WEB数据到本地
            dispatch(EVENT_HTTP_LOADCOMPLETE, new Welrotec.Core.Events.EventData(www.text));
        }
        else
        {
                dispatch(EVENT_HTTP_ERROR);
        }
    }

    public void SaveTxtToLocal(string fileName, string txt)
    {
        string filePath = GetLocalDataPath();
        if (!Directory.Exists(filePath))
        { Directory.CreateDirectory(filePath); }
        filePath += fileName;

        StreamWriter sw;
        FileInfo fileInfo = new FileInfo(filePath);
        // Deleting first makes the write replace old contents; WriteLine also appends a line
        // terminator after the text.
        if (fileInfo.Exists)//判断是否存在，若存在则删除 
        {
            fileInfo.Delete();
        }
        sw = fileInfo.CreateText();
        sw.WriteLine(txt);//写入文件
        sw.Close();//关闭文件
        sw.Dispose();//释放数据流的所有资源
    }

    public void ReadResourcesImage(string FileName)
    {
        // Resources.Load takes a path without extension, hence GetFileName type 1.
        texture = Resources.Load(GetFileName(FileName, 1)) as Texture; dispatch(EVENT_HTTP_LOADCOMPLETE);
    }

    public void ReadResourcesJSON(string FileName)
    {
        string txt = (Resources.Load(GetFileName(FileName, 1)) as TextAsset).text; dispatch(EVENT_HTTP_LOADCOMPLETE, new Welrotec.Core.Events.EventData(txt));
    }

    public Texture GetTexture()
    { return texture; }

    //兼容WEB和 Resoucre路径
    public static string GetFileName(string Name, int Type)
    {
        // Type 1 drops the last extension ("ui/a.png" gives "ui/a") for Resources paths; type 2
        // keeps only what follows the last '/' ("ui/a.png" gives "a.png") for cache names; any
        // other type gives null.
        if (Type == 1)
        {
            if (Name.Contains("."))
            {
                return Name.Substring(0, Name.LastIndexOf("."));
            }
            else
            {
                return Name;
            }
        }
        else if (Type == 2)
        {
            if (Name.Contains("/"))
            {
                return Name.Substring(Name.LastIndexOf("/") + 1);
            }
            else
            {
                return Name;
            }
        }
        else
        {
            return null;
        }
    }

    //获取本地缓存路径
    public static string GetLocalDataPath()
    {
        // In the editor the cache is under the project's Assets/Resources folder; on devices it is
        // under the persistent data path.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return Application.dataPath + "/Resources/";
        }
        else
        {
            return Application.persistentDataPath + "/Resources/";
        }
    }

    //检查本地是否存在文件
    public static bool CheckLocalFile(string fileName)
    {
        string filePath = GetLocalDataPath();
        // A missing cache folder is created and reported as no file.
        if (!Directory.Exists(filePath))
        { Directory.CreateDirectory(filePath); return false; }
        filePath += fileName;
        if (File.Exists(filePath))
        { return true; }
        return false;
    }

    /// <summary>
    /// Clears the texture reference and destroys the GameObject this component is attached to.
    /// </summary>
    new public void Dispose()
    {
        texture = null;
        Destroy(gameObject);
    }
}
