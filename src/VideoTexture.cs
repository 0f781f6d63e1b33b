/*
 * Creates a screen-sized RGB565 texture, shows it through this object's shared material and passes
 * its native ID and size to QGameKit, then issues plugin event 1 once in Start and event 2 every
 * frame.
 */
using UnityEngine;

public class VideoTexture : MonoBehaviour
{
	private MeshRenderer mRenderer;

	private Material thisMaterial;

	public Texture2D videoTexture;

	public int videoWidth;

	public int videoHeight;

	private void Start()
	{
		this.mRenderer = base.GetComponent<MeshRenderer>();
		// sharedMaterial is used, so the texture appears on every renderer that shares this
		// material.
		this.thisMaterial = this.mRenderer.sharedMaterial;
		this.videoWidth = Screen.width;
		this.videoHeight = Screen.height;
		this.videoTexture = new Texture2D(this.videoWidth, this.videoHeight, TextureFormat.RGB565, false);
		this.thisMaterial.mainTexture = this.videoTexture;
		int num = 0;
		num = this.videoTexture.GetNativeTextureID();
		QGameKit.QGameKit.SetVideoTexture(num, this.videoWidth, this.videoHeight);
		Debug.Log("UNITY_5");
		GL.IssuePluginEvent(1);
	}

	private void Update()
	{
		GL.IssuePluginEvent(2);
	}

	/// <summary>
	/// With multithreaded rendering, work goes through plugin events; otherwise QGameKit is called
	/// directly.
	/// </summary>
	private void InitVideoPlayer()
	{
		if (SystemInfo.graphicsMultiThreaded)
		{
			Debug.Log("graphicsMultiThreaded");
			Debug.Log("UNITY_5");
			GL.IssuePluginEvent(1);
		}
		else
		{
			Debug.Log("singleThreaded");
			QGameKit.QGameKit.InitVideoPlayer();
		}
	}

	private void UpdateTexture()
	{
		if (SystemInfo.graphicsMultiThreaded)
		{
			GL.IssuePluginEvent(2);
		}
		else
		{
			QGameKit.QGameKit.UpdateTexture();
		}
	}
}
