/*
 * Runs one gameplay level: Awake reads the saved level and gun choice from PlayerPrefs, activates
 * that level's objects, copies its player and spawn positions into map_data and sets its camera
 * angle, then Start sets up either a countdown or a target-score goal. The countdown and spawning
 * stay idle until StartGame, which shows the on-screen controls and starts Spawner three seconds
 * later. Update checks the goal each frame and starts ILevelUP once; ShowGameOverMenu takes the
 * fail path instead. Both paths stop spawning, halt the countdown and add the level result to the
 * saved TotalScore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Ixvavo.MobileTPS
{


    public class Game : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake so any script can reach the running Game without holding a reference.
        /// </summary>
        public static Game instance;

        [Space(15), Header("\t ==  Levels =="), Space(15)]
        public bool setPrefs;
        /// <summary>
        /// Offset subtracted in Awake: with CurrentLevel 12 and levelStartFrom 11, levelNo becomes
        /// 2 and levels[1] is used.
        /// </summary>
        public int levelStartFrom;
        public int lvl_no = 1;
        [Space(15)]
        public Levels[] levels = new Levels[2];
        /// <summary>
        /// One-based; every lookup into levels uses levelNo - 1.
        /// </summary>
        public static int levelNo = 1;
        /// <summary>
        /// Set once the goal is met, so Update starts ILevelUP only one time.
        /// </summary>
        bool isComplete;
        int _totalScore;
        /// <summary>
        /// Static and reset to 0 in Awake; in Score levels Update compares it to targetScore and
        /// clamps it there on completion.
        /// </summary>
        public static int _lvlScore;

        [Space(15), Header("\t ==  UI =="), Space(15)]
        public GameObject pnlMain;
        public GameObject pnlLevelUp;
        public GameObject pnlFailed;
        public GameObject pnlPause;
        public GameObject pnlIns;
        public GameObject Controls;
        public GameObject imgTime;
        public GameObject imgCount;
        public GameObject btnOK;

        [Space(15), Header("\t ==  Text =="), Space(15)]
        public Text txt_LvlUp;
        public Text txt_Ins;
        public Text txt_time;
        public Text txt_cmplt;
        public Text txt_total;
        public Slider sliderTime;

        [Space(15), Header("\t ==  Game  =="), Space(15)]
        public GameObject player;
        /// <summary>
        /// timeStop starts true, so the countdown stays frozen until StartGame, Resume or Ok clears
        /// it; spawnAllow ends the Spawner loop once set false.
        /// </summary>
        bool timeStop = true, spawnAllow = true;
        public GameObject[] enemy_prefab;
        public MapData map_data;
        public bool isNightScene;
        public GameObject gunLight;

        [Space(15)]
        public UnityEvent EventGameStart;
        public UnityEvent EventGamePause;
        public UnityEvent EventGameResume;
        public UnityEvent EventGameOver;
        public UnityEvent EventLevelUp;

        float myTimer;
        Image[] inGUI;
        Transform pos;

        int gunIndex;
        [System.Serializable]
        public class Gun
        {
            public GameObject item;

            [Range(0.05f, 0.35f)]
            public float fireRate;
        }

        public Gun[] guns = new Gun[7];

        [System.Serializable]
        public class Levels
        {
            public string name;
            public GameObject item;
            public LevelType levelType;
            public LevelSetting LevelSetting;
            [Space(10),TextArea]
            public string instruction;
        }
        public enum LevelType
        {
            Time,
            Score
        }
        [System.Serializable]
        public class LevelSetting
        {
            /// <summary>
            /// The start and end indexes bound the enemy_prefab pick in Spawner, and the integer
            /// Random.Range never returns enemyEndIndex unless both are equal; targetScore is the
            /// goal for Score levels.
            /// </summary>
            public int enemyStartIndex, enemyEndIndex, targetScore;
            /// <summary>
            /// Start draws the countdown length between these two values, 120 to 180 seconds by
            /// default.
            /// </summary>
            public float levelTimeStartRange = 120f, levelTimeEndRange = 180f;
            /// <summary>
            /// This is seconds between spawns, measured in scaled time by Spawner, so Pause holds it.
            /// </summary>
            [Range(0.5f,5f)]
            public float enemySpawnRate = 1f;
            public List<Transform> playerMovePos;
            public List<Transform> enemySpawnPos;
            /// <summary>
            /// Euler angles that Awake applies to the main camera's local rotation.
            /// </summary>
            public Vector3 camRotation;
        }

        void Awake()
        {
            instance = this;
            Application.targetFrameRate = 60;
            if (setPrefs)
            {
                // Saving before the read below makes lvl_no override whatever was stored.
                PlayerPrefs.SetInt("CurrentLevel", lvl_no);
            }
            levelNo = PlayerPrefs.GetInt("CurrentLevel", 1) - (levelStartFrom -1);
            gunIndex = PlayerPrefs.GetInt("GunIndex", 0);
            // GunIndex defaults to 0; the stored value must be a valid index into guns.
            guns[gunIndex].item.SetActive(true);
            levels[levelNo - 1].item.SetActive(true);
            pos = GameObject.FindGameObjectWithTag("Pos").transform;

           
            // Both shared lists are cleared first so only this level's positions remain in them.
            map_data.red_move_pos.Clear();

            for (int i = 0; i < levels[levelNo -1].LevelSetting.playerMovePos.Count; i++)
            {
                map_data.red_move_pos.Add(levels[levelNo - 1].LevelSetting.playerMovePos[i]);
            }
            map_data.enemy_spawn_point.Clear();
            for (int i = 0; i < levels[levelNo - 1].LevelSetting.enemySpawnPos.Count ; i++)
            {
                map_data.enemy_spawn_point.Add(levels[levelNo - 1].LevelSetting.enemySpawnPos[i]);
            }
            // Reads the rotation, changes its Euler angles and writes it back, because the
            // property returns a copy of the Quaternion.
            var camRotation = Camera.main.transform.localRotation;
            camRotation.eulerAngles = levels[levelNo -1].LevelSetting.camRotation;
            Camera.main.transform.localRotation = camRotation;
            _totalScore = PlayerPrefs.GetInt("TotalScore");
            _lvlScore = 0;
            // Every Image under Controls stays hidden until StartGame enables them.
            inGUI = Controls.GetComponentsInChildren<Image>();

            foreach (Image i in inGUI)
            {
                i.enabled = false; 
            }
        }

        void Start()
        {
          
            // Time.timeScale is global and survives scene loads, so a reload after Pause would
            // otherwise stay slowed.
            Time.timeScale = 1;
            
            player.transform.localPosition = pos.position;

            if (levels[levelNo - 1].levelType == LevelType.Time)
            {
                imgTime.SetActive(true);
                // Example: a draw of 150 gives a 02:30 countdown, and the slider spans up to 150.
                myTimer = Random.Range(levels[levelNo - 1].LevelSetting.levelTimeStartRange, levels[levelNo - 1].LevelSetting.levelTimeEndRange);
                sliderTime.maxValue = myTimer;
            }
            else
            {
                imgCount.SetActive(true);
                txt_total.text = levels[levelNo - 1].LevelSetting.targetScore.ToString();
            }
            if (!isNightScene)
            {
                gunLight.SetActive(false);
            }
            // Types the instruction into pnlIns and then shows btnOK.
            if(levels[levelNo - 1].instruction != string.Empty)
            {
                pnlIns.SetActive(true);
                StartCoroutine(Wait_String(levels[levelNo - 1].instruction));
            }
        }

        void Update()
        {
            // Forced every frame to keep the game in landscape.
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            if (levels[levelNo - 1].levelType == LevelType.Time)
            {
                if (myTimer > 0)
                {
                    ConvertTimer();
                }
                else
                {
                    // A countdown reaching zero counts as a win: the text is pinned to 00:00 and
                    // ILevelUP runs with a 3 second delay.
                    if (!isComplete)
                    {
                        txt_time.text = "00:00";
                        isComplete = true;
                        StartCoroutine(ILevelUP(3f));
                        
                    }

                }
            }
            else
            {
                // Reaching targetScore clamps the score to it and starts ILevelUP once; until then
                // the counter text tracks _lvlScore.
                if (_lvlScore >= levels[levelNo - 1].LevelSetting.targetScore && !isComplete)
                {
                    _lvlScore = levels[levelNo - 1].LevelSetting.targetScore;
                    isComplete = true;
                    StartCoroutine(ILevelUP(3f));
                }
                else
                {
                    txt_cmplt.text = _lvlScore.ToString();
                }
            }

        }
        #region Timer
        public void ConvertTimer()
        {
            if (!timeStop)
            {
                // Uses scaled time, so Pause slows it, while timeStop freezes it fully.
                myTimer -= Time.deltaTime;
                sliderTime.value = myTimer;
                // Example: 125.4 gives minutes Floor(2.09) = 02 and seconds Floor(5.4) = 05, shown
                // as 02:05.
                string minutes = Mathf.Floor(myTimer / 60).ToString("00");
                string seconds = Mathf.Floor(myTimer % 60).ToString("00");
                txt_time.text = minutes + ":" + seconds;

            }
        }
        #endregion
        #region spawner

        IEnumerator Spawner()
        {
           
                while(spawnAllow)
                {
                // Needs a non-empty enemy_spawn_point list; with zero entries the index is 0 and
                // the lookup throws.
                int rand = Random.Range(0, map_data.enemy_spawn_point.Count);
                    Instantiate(enemy_prefab[Random.Range(levels[levelNo -1].LevelSetting.enemyStartIndex, levels[levelNo - 1].LevelSetting.enemyEndIndex)], map_data.enemy_spawn_point[rand].position, Quaternion.identity);
                    // The loop ends on the next pass after spawnAllow goes false.
                    yield return new WaitForSeconds(levels[levelNo - 1].LevelSetting.enemySpawnRate);
                }
        }
        #endregion

        #region level controls
        public void StartGame()
        {
            EventGameStart.Invoke();
            timeStop = false;
            foreach (Image i in inGUI)
            {
                i.enabled = true;
            }
            // Spawning begins three seconds later, counted in scaled time.
            Invoke("GameStart", 3f);
        }
        public void GameStart()
        {
            // Requests an interstitial ad before starting the spawn loop.
            ConsoliAds.Instance.ShowInterstitial(1);
            StartCoroutine(Spawner());
        }
        public void GameRestart()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        public void ShowGameOverMenu()
        {
            EventGameOver.Invoke();
			DisableAllZombies ();
			StartCoroutine(ILevelFail());
        }

		/// <summary>
		/// Shared by both end paths: stops new spawns, sets every Enemy-tagged object's Animator to
		/// idle, halts its NavMeshAgent and destroys it after 3 seconds, so each enemy needs both
		/// components.
		/// </summary>
		void DisableAllZombies()
		{
			spawnAllow = false;
			StopCoroutine (Spawner ());
			GameObject[] en = GameObject.FindGameObjectsWithTag ("Enemy");
			foreach(GameObject go in en)
			{
				go.GetComponent<Animator>().SetBool ("idle",true);
				go.GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = true;
				Destroy (go,3f);
			}
		}
        
        /// <summary>
        /// Win sequence: waits time seconds, stops the Music object's audio, plays LevelUp, then
        /// after one more second raises EventLevelUp and saves the score.
        /// </summary>
        public IEnumerator ILevelUP(float time)
        {
			DisableAllZombies ();
            timeStop = true;
            yield return new WaitForSeconds(time);
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
            GlobalAudioPlayer.audioPlayer.playSFX("LevelUp");
            yield return new WaitForSeconds(1f);
            EventLevelUp.Invoke();
            // Adds a bonus of 30 to 49; e.g. a level score of 20 plus 35 shows 55 and saves 55
            // plus the earlier total.
            int newScore = _lvlScore + Random.Range(30,50);
            PlayerPrefs.SetInt("TotalScore", newScore + _totalScore);
            txt_LvlUp.text = newScore.ToString();
        }
        
        /// <summary>
        /// Fail sequence: adds only the level score to the earlier total, without the bonus
        /// ILevelUP gives.
        /// </summary>
        public IEnumerator ILevelFail()
        {
			DisableAllZombies ();
            timeStop = true;
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
            GlobalAudioPlayer.audioPlayer.playSFX("LevelFail");
			yield return new WaitForSeconds(1f);
            PlayerPrefs.SetInt("TotalScore", _lvlScore + _totalScore);
        }
        #endregion

        /// <summary>
        /// Reveals s one character every 0.1 seconds, so 30 characters take 3 seconds, then shows
        /// btnOK.
        /// </summary>
        IEnumerator Wait_String(string s)
        {
            txt_Ins.text = "";
            foreach (char letter in s)
            {
                txt_Ins.text = txt_Ins.text + letter;
                yield return new WaitForSeconds(0.1f);
            }
            btnOK.SetActive(true);
        }

        #region button controls 

        public void PlaySound()
        {
            GlobalAudioPlayer.audioPlayer.playSFX("ButtonSound");
        }
        public void Pause()
        {
            PlaySound();
            timeStop = true;
            // Near zero rather than zero, so scaled waits such as Spawner's and the typing effect
            // crawl instead of stopping; Resume restores 1.
            Time.timeScale = 0.00099f;
            EventGamePause.Invoke();
        }
        public void Rate()
        {
            PlaySound();
            Application.OpenURL("https://play.google.com/store/apps/details?id=");
        }
        public void Resume()
        {
            PlaySound();
            Time.timeScale = 1;
            // Clears timeStop, so resuming also lets the countdown run.
            timeStop = false;
            EventGameResume.Invoke();
        }
        public void Restart()
        {
            PlaySound();
            ConsoliAds.Instance.ShowInterstitial(3);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        public void Home()
        {
            PlaySound();
            SceneManager.LoadScene("MainMenu");
        }
        public void NextLevel()
        {
            PlaySound();
            ConsoliAds.Instance.ShowInterstitial(2);
            MarkLevelCompleted();
        }
        /// <summary>
        /// Reports the finished level to LevelManger.ins, then returns to the LevelSelection scene.
        /// </summary>
        void MarkLevelCompleted()
        {
           
            LevelManger.ins.LevelCompleted(3);
            SceneManager.LoadScene("LevelSelection");
        }
        public void Ok()
        {
            PlaySound();
            // Clears timeStop so the countdown runs.
            timeStop = false;
        }
        #endregion
    }
}
