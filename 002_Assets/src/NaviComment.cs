/*
 * Plays a run of navigator comments for one map point. SetNaviData loads the comment rows, fills
 * the child NaviData slots and slides slot 0 in through currentMove. Each OnClicked masks the
 * shown comment and slides the next one, or after the last one the continue object, into
 * currentObj. At the same time LogScrollMove raises logObj by 180 per step and keeps the panel
 * clip offset in step. MoveFinished moves the shown item into logObj and clears the flags that
 * block clicks. One more click closes the panel and runs the finish callback.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

/// <summary>
/// ナビコメント動作。
/// </summary>
public class NaviComment : MonoBehaviour
{
		/// <summary>
		/// ナビコメントデータのプレファブ
		/// </summary>
		public GameObject naviPf;
		/// <summary>
		/// 現在の表示オブジェクト
		/// </summary>
		public GameObject currentObj;
		/// <summary>
		/// 表示アニメーション
		/// </summary>
		public TweenPosition currentMove;
		/// <summary>
		/// スクロール移動オブジェクト
		/// </summary>
		public GameObject logObj;
		/// <summary>
		/// ログ表示スクロールと移動アニメーション
		/// </summary>
		public TweenPosition logMove = null;
		/// <summary>
		/// スクロールに設定されているスクロールビューオブジェクト
		/// </summary>
		public UIScrollView logScroll;
		/// <summary>
		/// 続きを読むオブジェクト
		/// </summary>
		public TweenPosition continueMove = null;

		/// <summary>
		/// ナビと会話ログ
		/// </summary>
		private NaviData[] naviData;
		/// <summary>
		/// ナビ会話ログ数
		/// </summary>
		private int naviLen;
		/// <summary>
		/// 現在のナビ会話ログ位置
		/// </summary>
		private int naviIdx = 0;
		/// <summary>
		/// アニメーション中
		/// </summary>
		private bool inAnimation = false;
		/// <summary>
		/// 経過時間
		/// </summary>
		private float animTime;
		/// <summary>
		/// 終了コールバック
		/// </summary>
		private System.Action onFinish = null;
		/// <summary>
		/// ログ移動中
		/// </summary>
		private bool inLogMove = false;


		/// <summary>
		/// 初期化
		/// </summary>
		public void Awake ()
		{
		}

		/// <summary>
		/// 表示アニメーションを無効にしておく
		/// </summary>
		public void Start ()
		{
				currentMove.enabled = false;

		}

		/// <summary>
		/// アニメーション中の経過時間を更新
		/// 3秒たったら強制的にアニメーション終了扱い
		/// </summary>
		public void Update ()
		{
				// MoveFinished normally clears inAnimation; this 3-second timeout also clears it,
				// so clicks are not blocked if that callback never arrives.
				if (inAnimation) {
						animTime += Time.deltaTime;
						if (animTime > 3.0f) {
								inAnimation = false;
						}
				}
		}


		/// <summary>
		/// ナビコメント会話開始
		/// </summary>
		public void StartNavi ()
		{
				gameObject.SetActive (true);
				naviIdx = 0;
				inAnimation = false;
				animTime = 0.0f;
				// 57 is the log's resting height for index 0, because LogScrollMove targets 57 +
				// 180 * naviIdx.
				logObj.transform.SetLocalPositionY (57.0f);
				// continuemoveを親から切り離して、初期位置まで戻しておく
				continueMove.gameObject.SetActive (false);
				// continueMove goes back under currentObj, hidden, with its tween endpoints
				// zeroed, so a rerun starts it at the display spot and not where the last run's
				// log tween left it.
				continueMove.transform.SetParent (currentObj.transform);
				// 折角だからHard座標指定を廃止してみる
				continueMove.transform.SetLocalPosition (0f, 0f, 0f);
				continueMove.from.Set (0f, 0f, 0f);
				continueMove.to.Set (0f, 0f, 0f);
		}
		/// <summary>
		/// ナビコメント会話閉じる
		/// </summary>
		public void CloseNavi ()
		{
				gameObject.SetActive (false);
				// This also runs when the first click closes a panel that has naviLen 0.
				if (onFinish != null)
						onFinish ();
		}

        /// <summary>
        /// 押したら次の発言
        /// </summary>
        public void OnClicked()
        {
			// Clicks are dropped until the slide-in ends and MoveFinished has cleared the log
			// move.
			if (inAnimation || inLogMove)
				return;

			SoundManager.Instance.PlaySE ("10002", null);

			// Example with naviLen 3: clicks at index 0 and 1 show comments 1 and 2, the click at
			// index 2 shows the continue object and sets naviIdx to 3, and the next click closes.
			if (naviIdx < naviLen - 1) {
					// 表示中のオブジェクトにマスクをかけて、次のオブジェクトを表示位置に移す
					naviData [naviIdx].EnableMaskObj();
					naviIdx++;
					naviData [naviIdx].transform.parent = currentObj.transform;
					naviData [naviIdx].gameObject.SetActive (true);

					// DisplayType 1 is a left-side comment and slides in from x -600; any other
					// type comes from 600.
					currentMove.from.x = naviData [naviIdx].DisplayType == 1 ? -600 : 600;
					currentMove.ResetToBeginning ();
					currentMove.enabled = true;

					// ログも移動
					inLogMove = true;
					StartCoroutine (LogScrollMove ());

					inAnimation = true;
					animTime = 0.0f;
			} 
			else if (naviIdx < naviLen) {
					// 続きを読むオブジェクトの表示
					naviData [naviIdx].EnableMaskObj();
					naviIdx++;
					continueMove.transform.parent = currentObj.transform;
					continueMove.gameObject.SetActive (true);

					currentMove.from.x = 600;
					currentMove.ResetToBeginning ();
					currentMove.enabled = true;

					// ログも移動
					inLogMove = true;
					StartCoroutine (LogScrollMove ());

					inAnimation = true;
					animTime = 0.0f;
			} else {
					// ナビコメント会話閉じる
					CloseNavi ();
			}
        }

		/// <summary>
		/// 移動アニメーション完了時に呼ばれるコールバック
		/// </summary>
		public void MoveFinished ()
		{
				// Clearing inLogMove at the end also ends the LogScrollMove loop on its next
				// frame.
				inAnimation = false;

				// 移動中のNAVIデータのスクロールビュー親を変更する。
				// 移動アニメーションがあればスタートさせる。
				if (naviIdx < naviLen) {
						// Setting parent keeps the world position, so the tween runs from the
						// item's current local y to -180 * naviIdx. With logObj at 57 + 180 *
						// naviIdx, each newest item rests at height 57. Example: naviIdx 2 gives
						// item y -360 and log y 417.
						naviData [naviIdx].transform.parent = logObj.transform;
						TweenPosition move = naviData [naviIdx].GetComponent<TweenPosition> ();
						if (move != null) {
								move.from.y = naviData [naviIdx].transform.localPosition.y;
								move.to.y = -180 * naviIdx;
								move.ResetToBeginning ();
								move.enabled = true;
						}
				} else {
						// naviIdx equals naviLen here, so the continue object takes the slot just
						// below the last comment.
						continueMove.transform.parent = logObj.transform;
						continueMove.from.y = continueMove.transform.localPosition.y;
						continueMove.to.y = -180 * naviIdx;
						continueMove.ResetToBeginning ();
						continueMove.enabled = true;
		}

				// 終わり
				inLogMove = false;
		}

		/// <summary>
		/// 通常のナビ表示モードを表示する
		/// </summary>
		public void EnableNavi ()
		{
			// Replays the comments already loaded, from slot 0; it does nothing before SetNaviData
			// has filled naviData.
			if (naviData == null)
					return;
		    naviIdx = 0;
				naviData [naviIdx].gameObject.SetActive (true);
				currentMove.from.x = naviData [naviIdx].DisplayType == 1 ? -600 : 600;
				currentMove.ResetToBeginning ();
				currentMove.enabled = true;

				StartNavi ();

				// ログも移動
				inLogMove = true;
				StartCoroutine (LogScrollMove ());
		}

		/// <summary>
		/// ログスクロール移動
		/// </summary>
		/// <returns>処理状態</returns>
		private IEnumerator LogScrollMove ()
		{
				logMove.from.y = logMove.transform.localPosition.y;
				logMove.to.y = 57 + 180 * naviIdx;
				logMove.ResetToBeginning ();
				logMove.enabled = true;

				logScroll.DisableSpring ();

				// Each frame copies logMove's y into clipOffset with the sign flipped, so the clip
				// window follows the moving log.
				while (inLogMove == true) {
						// スクロールビューの親オブジェクトの情報更新
						logScroll.panel.clipOffset = new Vector2 (0, -logMove.transform.localPosition.y);
						yield return null;
				}

				// 終わったので念のため確定設定入れておく
				logScroll.panel.clipOffset = new Vector2 (0, -logMove.transform.localPosition.y);
		}


		/// <summary>
		/// ナビ情報の初期化設定
		/// </summary>
		/// <param name="pointMasterId">ポイントマスターID</param>
		/// <param name="position">ポイント位置情報</param>
		/// <param name="isEnable">表示か</param>
		/// <param name="finish">終了コールバック</param>
		public void Set (long pointMasterId, int position, bool isEnable=true, System.Action finish = null)
		{
				// The object is activated first because Unity starts no coroutine on an inactive
				// GameObject.
				this.gameObject.SetActive (true);
				onFinish = finish;
				currentMove.enabled = false;
				Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@ navi comment 7 : " + pointMasterId + ":" + position);
				StartCoroutine(SetNaviData(pointMasterId, position, isEnable));
		}

		private IEnumerator SetNaviData (long pointMasterId, int position, bool isEnable)
		{
				int chara_id = 1;

				Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@ navi comment 8 : " + pointMasterId + ":" + position);
				var missionService = new MissionService ();	
				if (isEnable) {
						// Waits for the mission request, then asks for both master tables and
						// waits until the cache has both or reports an error.
						yield return StartCoroutine (missionService.GetAllMissions ());

						AllMissionList missions = missionService.MissionsData;
						SceneManager.sceneManager.Comon.LoadMaster<PointNaviMaster>("point_navi_master");
						SceneManager.sceneManager.Comon.LoadMaster<PointNaviCommentMaster>("point_navi_comment_master");
						while (!Cache.IsPrepared("point_navi_master", "point_navi_comment_master") && !Cache.HasError) yield return null;

						var userMissions = missions.UserMissionList.Where (x => x.PointMasterId == pointMasterId);

						if (userMissions != null) {
								Ixvorio.GProject.Client.Models.PointNaviMaster[] pointNaviMasters = Cache.GetMaster<PointNaviMaster>("point_navi_master");

								// Only the first row matching both point id and position is used;
								// its chara id and display type apply to every comment of the
								// point.
								Ixvorio.GProject.Client.Models.PointNaviMaster pointNaviMaster = 
										pointNaviMasters.Where (x => x.PointMasterId == pointMasterId && x.Position == position)
										.FirstOrDefault ();

								if (pointNaviMaster != null) {
										Ixvorio.GProject.Client.Models.PointNaviCommentMaster[] PointNaviCommentMasters = Cache.GetMaster<PointNaviCommentMaster>("point_navi_comment_master");

										var pointList = PointNaviCommentMasters.Where (x => x.PointNaviMasterId == pointNaviMaster.PointNaviMasterId);

										naviData = this.GetComponentsInChildren<NaviData> ();
										Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@ navi comment 1 : " + pointList.Count ());
										// naviLen is the comment count, capped at the number of
										// slots. With zero comments it stays 0,
										// and index 0 is still shown below.
										naviLen = Mathf.Min (pointList.Count (), naviData.Length);
										Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@ navi comment 2 : " + naviData.Length);

										naviIdx = 0;
										foreach(var point in pointList){
											if (point != null) {
												Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@ navi comment 3 : " + pointNaviMaster.DisplayType);
												Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@ navi comment 4 : " + point.PointNaviComment);
												naviData [naviIdx].Set (point.PointNaviComment, GetImageName ((int?)pointNaviMaster.NaviCharaId), pointNaviMaster.DisplayType);
												naviIdx++;
												if (naviIdx >= naviData.Length)
														break;
												chara_id = pointNaviMaster.NaviCharaId;
											} else {
												if (naviIdx >= 3)
														break;
												naviData [naviIdx].Set ("くたばれ山田太郎",GetImageName (3), 1);
												naviIdx++;
											}
										}
								}
						}
				} else {
						// With isEnable false nothing is fetched: one left-side slot shows an
						// empty comment with icon 1.
						naviData = this.GetComponentsInChildren<NaviData> ();
						naviLen = 1;
						naviData [0].Set ("", GetImageName (1), 1);
				}
				// naviData is assigned only when a matching navi master row is found or isEnable
				// is false; if it is still null, the panel closes at once.
				if (naviData == null) {
						CloseNavi ();
						yield break;
				}
				naviIdx = 0;
				naviData [naviIdx].gameObject.SetActive (true);
				currentMove.from.x = naviData [naviIdx].DisplayType == 1 ? -600 : 600;
				currentMove.ResetToBeginning ();
				currentMove.enabled = true;

				inAnimation = false;

				StartNavi ();

				// ログも移動
				inLogMove = true;
				StartCoroutine (LogScrollMove ());
		}

		/// <summary>
		/// 描画する画像情報を取得する
		/// </summary>
		/// <param name="chara_id">キャラID</param>
		/// <returns>画像名</returns>
		private string GetImageName (int? chara_id)
		{
				// Ids 1, 2 and 3 have their own icons; null, 0 and any other id fall back to
				// icon_navi1.
				if (chara_id == null || chara_id == 0)
						return "icon_navi1";

				if (chara_id == 1) {
						return "icon_navi1";
				} else if (chara_id == 2) {
						return "icon_navi2";
				} else if (chara_id == 3) {
						return "icon_navi3";
				}
				return "icon_navi1";
		}

		/// <summary>
		/// 終了コールバックを設定する
		/// </summary>
		/// <param name="act">終了コールバック</param>
		public void SetOnFinish(System.Action act){
				onFinish = act;
		}
}
