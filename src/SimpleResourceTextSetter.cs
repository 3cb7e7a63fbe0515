using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class SimpleResourceTextSetter : MonoBehaviour
{
    [SerializeField]
    private string textToSet;
    [SerializeField]
    private bool colonAtTheEnd;

    public SimpleResourceTextSetter()
    {
    }

    public void Start()
    {
        var pi = typeof(Texts).GetProperty(textToSet);
        var sb = gameObject.GetComponent<Text>();
        sb.text = pi.GetValue(null) + (colonAtTheEnd ? ":" : string.Empty);
    }
}
