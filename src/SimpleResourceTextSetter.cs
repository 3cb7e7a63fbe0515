/*
 * At start, sets the attached Text to a static Texts property named in the inspector, optionally
 * followed by a colon.
 */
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
        var label = gameObject.GetComponent<Text>();
        label.text = pi.GetValue(null) + (colonAtTheEnd ? ":" : string.Empty);
    }
}
