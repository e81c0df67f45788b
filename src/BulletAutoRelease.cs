using UnityEngine;

public class BulletAutoRelease : MonoBehaviour {
    /// <summary>
    /// When bull is false, this parent is destroyed once it has no children left. When bull is
    /// true, it is pooled and disabled once no child is active.
    /// </summary>
    public bool bull = false;//la thi huy tu huong (danh ma day)
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (transform.childCount == 0&&!bull)
		{
			Destroy (gameObject);
		}
		CheckChild ();
	}
	public void CheckChild()
	{
		if (!bull)
		{
			return;
		}
		bool isCoutinue = false;
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild (i).gameObject.activeInHierarchy) {
				isCoutinue = true;
			}
		}
		if (!isCoutinue) {
			gameObject.SetActive (false);
		}
	}
	void OnDisable()
	{
		if (!bull)
		{
			return;
		}
	}
	void OnEnable ()
	{
		if (!bull)
		{
			return;
		}
		
			// Re-enables every child when the object is reused from the pool, so CheckChild does
			// not disable it again right away.
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetActive (true);
			}
	}
}
