/*
 * Drives the player piece: a press on the piece starts dragging it with the pointer, and releasing
 * pauses it. Each frame the aura, pause screen and banner ads are switched to match. Game over
 * from OffLine freezes input until NewGame or ContinueGame clears it. Escape closes a visible ad
 * before offering an exit dialog. The static p points at the most recently awoken instance for
 * other scripts.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	public static PlayerController p;
    AdsController adsController;
    AudioController audioController;
    public ExitDialogController exitDialogController;
	public GameObject deadImage;
	private float maxY;
	private float minY;
	private bool isMooving;
	private bool isGameOver;
	private Vector3 initialPosition;
	private float playerRadius = 0.4f;
	private MainGUI mainGUI;
	public GameObject trail;
	public GameObject aura;
	public GameObject playerTextureObject;
	public GameObject bgObject;
    public float timeOut = 5;
    public HouseAdsController hac;

    public ExitDialogHouseAdsController exitDialogHouseAdsController;

    public bool IsDialogVisible {
        get; set;
    }

    public void Awake() {
		p = this;
        adsController = GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent<AdsController>();
        IsDialogVisible = false;
        audioController = GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent<AudioController>();
		initialPosition = transform.position;
		mainGUI = GameObject.FindGameObjectWithTag(Tags.GUI).GetComponent<MainGUI>();
		// These limits are in screen pixels and keep the dragged piece between 10% and 92% of the
		// screen height.
		minY = Screen.height * 0.1f;
		maxY = Screen.height * 0.92f;
		deadImage.SetActive(false);

	}

	public void Update() {
		if (!isGameOver && !IsDialogVisible) {
			if (Input.GetMouseButtonDown(0)) {
                Vector3 inputPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                // The touch point takes the player's depth, so the distance is measured in the
                // play plane only.
                inputPosition.z = transform.position.z;

                float distance = Vector3.Distance(inputPosition, transform.position);

                // Only a press within 0.4 world units of the piece centre resumes play; a press
                // anywhere else stops movement without showing the banner.
                if (distance < playerRadius)
                {
                    Continue();
                }
                else
                {
                    isMooving = false;
                }
			}
			else if (Input.GetMouseButtonUp(0)) {
                if (isMooving)
                {
                    Pause();
                }
			}
			if (isMooving) {
				// Y is clamped before conversion; X follows the pointer freely.
				float y = Mathf.Max(minY, Mathf.Min(maxY, Input.mousePosition.y));
				Vector3 m = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, y, 0));
				m.z = transform.position.z;
				transform.position = m;

			}
			// This runs every frame, so the aura and pause screen follow the moving state set
			// above.
			if (isMooving) {
                UpdatePleaseHoldTheLineSound();
				aura.SetActive(false);
				mainGUI.HidePauseGUI();
			}
			else {
				aura.SetActive(true);
				mainGUI.ShowPauseGUI();
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
            // An open ad takes Escape first, even during game over or while a dialog is shown.
            if (adsController.IsAdVisible())
            {
                adsController.CloseVisibleAds();
            }
            else if (!isGameOver && !IsDialogVisible)
            {
                if (hac.HasHouseAds)
                    exitDialogHouseAdsController.ShowDialog();
                else
                    exitDialogController.ShowExitDialog();
            }
		}
	}

    private void UpdatePleaseHoldTheLineSound() {
        timeOut -= Time.deltaTime;
        // The first reminder comes after the initial timeOut of 5 seconds of dragging, then one
        // every 25 seconds of dragging; time spent paused does not count.
        if (0 >= timeOut) {
            timeOut = 5 * 5;
            audioController.PlayPleaseHoldTheLine();
        }
    }

    private void Pause() {
        isMooving = false;
		print("PAUSE");
        adsController.ShowBanner();
    }

    private void Continue() {
        adsController.HideBanner();
        audioController.PlaySight();
        isMooving = true;
    }

   	public void OffLine() {
        adsController.HideBanner();
		isMooving = false;
		isGameOver = true; 
		FindObjectOfType<CameraShaker>().ShakeTheCamera();
        FindObjectOfType<GameOverBorderFlash>().GameOver();
        deadImage.SetActive(true);
	}

    public bool IsMooving() {
		return isMooving;
	}

	public bool IsGameOver() {
		return isGameOver;
	}

	public void NewGame() {
		print("NEW GAME");
        adsController.ShowBanner();
        bgObject.GetComponent<ColorChanger>().ResetColor();
		playerTextureObject.GetComponent<PlayerColor>().SetRandomColor();
		isGameOver = false;
		transform.position = initialPosition;
		trail.GetComponent<TrailController>().RemoveAllParticles();
		trail.GetComponent<TrailController>().UpdateColor();
		aura.GetComponent<PlayerAuraController>().UpdateColor();
		deadImage.SetActive(false);
	}

	/// <summary>
	/// Unlike NewGame, this keeps the position, colours and trail.
	/// </summary>
	public void ContinueGame() {
		print("CONTINUE GAME");
		TrackingEngine.te.Resurrect();
		TrackingEngine.te.ContinueGame();
		isGameOver = false;
		deadImage.SetActive(false);		
	}

}
