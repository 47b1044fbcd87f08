using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/*
 * WWWRequest class.
 * Access internet resource easily with error handling.
 */
public	class NKWWW
{
		WWW www;
	
		string url;
	
		MonoBehaviour monoBehaviour;
	
		WWWForm form = new WWWForm ();
	
		Dictionary<string,string> headers = new Dictionary<string, string> ();

		/// <summary>
		/// Seconds allowed before the request is abandoned; zero or a negative value waits without
		/// limit.
		/// </summary>
		public int TimeOut = -1;

		#region public methods

		public NKWWW (string url, MonoBehaviour mono)
		{
				this.url = url;
				monoBehaviour = mono;
		}

		public void AddField (string fieldName, string value)
		{
				form.AddField (fieldName, value);
		}

		public void AddBinaryData (string fieldName, byte[] contents)
		{
				form.AddBinaryData (fieldName, contents);
		}

		public void AddBinaryData (string fieldName, byte[] contents, string fileName)
		{
				form.AddBinaryData (fieldName, contents, fileName);
		}

		public void AddBinaryData (string fieldName, byte[] contents, string fileName, string mimeType)
		{
				form.AddBinaryData (fieldName, contents, fileName, mimeType);
		}

		public void AddHeader (string headerName, string value)
		{
				// Add throws on a repeated header name, while form headers copied at send time
				// overwrite existing entries.
				headers.Add (headerName, value);
		}

		public void Dispose ()
		{
				if (www != null) {
						www.Dispose ();
						www = null;
				}
		}

		public delegate void OnFailed (string error);

		public delegate void OnSuccess (WWW www);

		public delegate void OnTimeOut ();

		public void Request (OnSuccess completeFunc = null, OnFailed failedFunc = null, OnTimeOut timeOut = null)
		{
				// Returns at once; results arrive later through the delegates, and each delegate
				// may be null.
				monoBehaviour.StartCoroutine (RequestCoroutine (completeFunc, failedFunc, timeOut));
		}

		#endregion
	
		#region private methods
	
		/// <summary>
		/// Request Coroutine
		/// </summary>
		private IEnumerator RequestCoroutine (OnSuccess completeFunc, OnFailed failedFunc, OnTimeOut timeOutFunc)
		{
				// Any added field makes form.data non-empty, so the request becomes a POST
				// carrying the form's own headers, such as Content-Type.
				if (form.data.Length > 0) {
						// for "POST"
						AddFormHeaderToHeader ();
						www = new WWW (url, form.data, headers);
				} else {
						// for "GET"
						www = new WWW (url, null, headers);
				}
		
		
		
				yield return monoBehaviour.StartCoroutine (checkTimeOut (timeOutFunc));

				// A null www means it was disposed during the wait, as on timeout, so no result
				// delegate fires.
				if (www == null) {

				} else if (string.IsNullOrEmpty (www.error)) {
						// No error.
						if (completeFunc != null) {
								completeFunc (www);
						}
				} else {
						if (failedFunc != null) {
								failedFunc (www.error);
						}
				}

				if (www != null) {
						Dispose ();
				}
		}

		IEnumerator checkTimeOut (OnTimeOut timeOutFunc)
		{
				float startTime = Time.time;

				//Timeが0未満の時は無限にとまる。
				while (www != null && !www.isDone) {
						// Dispose sets www to null, so the timeout callback runs once and the loop
						// then ends without yielding.
						if (TimeOut > 0 && Time.time - startTime >= TimeOut) {
								
								Dispose ();

								if (timeOutFunc != null) {
										timeOutFunc ();
								}
						} else {
								yield return null;
						}
				}

				yield return null;
		}

		/// <summary>
		/// Add the header from form.
		/// </summary>
		void AddFormHeaderToHeader ()
		{
				foreach (var key in form.headers.Keys) {
						headers [key] = form.headers [key];
				}
		}
	
		#endregion
}
