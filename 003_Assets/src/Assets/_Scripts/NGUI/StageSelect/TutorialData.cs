/*
 * Builds a tutorial entry from split fields: field 0 is parsed as Id and field 1 becomes the only
 * content line.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialData
{
    public int Id { get; private set; }
    public List<string> Content;

    public TutorialData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Content = new List<string>();
        Content.Add(itemInfoList[1]);
    }
}
