using System;
using Welrotec.Core.Display;
using UnityEngine;

public class MultipleView:Sprite
{
    public GameObject[] Objects;
    int Index;
    /**
      * create MultipleView
      */
    public MultipleView()
    {

    }

    /**
      * init MultipleView
      * @params    Index the view shown first
      */
    public void init(int Index = 0)
    {
        this.Index = Index;
        SetView(this.Index);
    }

    /**
      * Set Frame
      * @params    Id    set MultipleView Id's frame
      */
    public void SetView(int Id)
    {
        this.Index = Id;
        for (int i = 0; i < Objects.Length; i++)
        {
            if (Index == i)
            {
                (Objects.GetValue(i) as GameObject).SetActive(true);
            }
            else
            {
                (Objects.GetValue(i) as GameObject).SetActive(false);
            }
        }
    }
}
