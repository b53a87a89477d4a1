// Stand-in for the camera's bridge to the publisher's ad service, which can't be had here. Its
// answers are the fields below, so that a scene or a test can give others.
using UnityEngine;

public class Service : MonoBehaviour
{
	[Header ("Ad Service Answers")]
	public int UIType = 1;
	public int VideoAppear = 1;

	public void CallUIType()
	{
		GlobalValue.UITpyeAppear = UIType;
	}

	public void CallVideoAppeared()
	{
		GlobalValue.VideoAppear = VideoAppear;
	}

	public void CallCommentAppeared()
	{
		Debug.Log ("Service: the comment prompt was asked for");
	}

	public void CallShowAds()
	{
		Debug.Log ("Service: an ad was asked for");
	}
}
