/*
 * Shows the update screen and fetches the game configuration JSON while stage input is blocked.
 * init adds the background, text and a loading view, then attaches a UHttp loader and starts the
 * request. Either handler restores input, reports 1 on success or 0 on failure to
 * stage.loadConfigCompleted and disposes the loading view.
 */
using UnityEngine;
using Welrotec.Core.Display;

public class UpdateView : DisplayObjectContainer 
{
    public LoadView Loading_Link;
    private LoadView Loading_object;

    public DisplayObject UpdateTxt;
    public DisplayObject Bg;

    private UHttp Http;

    public UpdateView() { }

    public void init()
    {
        addChild(Bg);
        addChild(UpdateTxt);

        // A new copy of Loading_Link is made, so disposing the copy leaves the linked object
        // untouched.
        Loading_object = (LoadView)Object.Instantiate(Loading_Link);
        addChild(Loading_object);
        Loading_object.init(0f, -100f);

        stage.mouseChildren = false;

        // The loader is added to the GameObject returned by stage.GetObject(), and that object's
        // transform is then parented under this view.
        Http = stage.GetObject().gameObject.AddComponent<UHttp>();
        Http.transform.parent = transform;
        Http.addEventListener(UHttp.EVENT_HTTP_LOADCOMPLETE, loadCompletedHandle);
        Http.addEventListener(UHttp.EVENT_HTTP_ERROR, loadErrorHandle);
        // With check false and Path set, the config is always downloaded and cached, never read
        // from the cache first.
        Http.Read(GameData.getInstance().config_json_name, UHttp.json, false, false, Constant.TxtServiceHost + GameData.getInstance().ConfigFilePath);
    }

    public void loadCompletedHandle(Welrotec.Core.Events.Event C_Data)
    {    
        stage.mouseChildren = true;
        stage.loadConfigCompleted(1);

        if (Loading_object != null)
        {
            Loading_object.Dispose();
            Loading_object = null;
        }
    }

    public void loadErrorHandle()
    {
        stage.mouseChildren = true;
        stage.loadConfigCompleted(0);

        if (Loading_object != null)
        {
            Loading_object.Dispose();
            Loading_object = null;
        }

        GameData.getInstance().ShowWindows("Network Error", "Please open the network to Update More game levels!");
    }

    /// <summary>
    /// Disposes the loader before the base container, then destroys this object.
    /// </summary>
    new public void Dispose()
    {
        Http.Dispose();
        base.Dispose();
        Destroy(gameObject);
    }
}
