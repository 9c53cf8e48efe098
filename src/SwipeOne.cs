/*
 * Empty container type for the page prefabs that SwipePages instantiates.
 */
using Welrotec.Core.Display;


public class SwipeOne : DisplayObjectContainer
{
    public SwipeOne()
    {
    }
}
