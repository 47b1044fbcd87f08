/*
 * Result panel whose score text from resultFormat appears 1.5 real-time seconds after opening. A
 * tap returns to the title, and the share button tweets text built from TwitterFormat.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : GUIPanel
{
		const float resultTextShowInterval = 1.5f;

		[SerializeField]
		string resultFormat;
		[SerializeField]
		string TwitterFormat;

		[SerializeField]
		Text resultText;

        float nextShowTime;

		int rankStepScore = 1000;

		public override void OnOpen ()
		{
				base.OnOpen ();
				resultText.text = getResultStr ();
				resultText.gameObject.SetActive (false);
                // Real time keeps the delay running even when Time.timeScale is zero.
                nextShowTime = resultTextShowInterval + Time.realtimeSinceStartup;
		}
    void Update()
    {
        if (Time.realtimeSinceStartup >= nextShowTime)
        {
            resultText.gameObject.SetActive(true);
        }
    }
		string getResultStr ()
		{
				int score = ScoreMgr.Instance.Score;

				// rating is score divided by 1000 to one decimal, so 2500 points gives 2.5; $$ in
				// the formats becomes a line break.
				float rating = score * 0.1f / 100;
        string r =string.Format(resultFormat, score,rating.ToString("0.0"));
				r = r.Replace ("$$", "\n");
				return r;
		}


		string getTwitterStr ()
		{
				// The result text is already converted, and this Replace handles $$ in
				// TwitterFormat itself.
				return string.Format (TwitterFormat, getResultStr ()).Replace("$$","\n");
		}

		public	void OnTapResultPanel ()
		{
				GameMgr.Instance.OnInitTitle ();
		}
		public	void OnPressShareButton ()
		{
				Twitter.Tweet (getTwitterStr ());
		}
}
