using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MusicSliderSetsVolumeAndLabel ()
	{
		Do ("click music", "slider musicSlider 0.456");
		Assert.Equal ("46%", Find ("musicPer").GetComponent<Text> ().text);
		Assert.Equal (0.456f, PlayerPrefs.GetFloat ("musicVol"));
	}
}
