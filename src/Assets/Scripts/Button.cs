using UnityEngine;

public class Button : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Default does nothing; subclasses override the overload they use.
    /// </summary>
    public virtual void ButtonAction()
    {

    }

    public virtual void ButtonAction(GameObject one)
    {

    }

}
