/*
 * Shows achievement notifications one at a time. Other code queues achievement indices in a static
 * list, and Update starts a banner whenever none is running. Each banner reads the first queued
 * index, slides in over 0.4 s, waits 2 s and slides out over 0.65 s, so it takes about 3.05 s.
 * Only then is that index removed and the busy flag cleared, so the next banner can start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using RGSK;

using GoogleMobileAds.Api;


public class NotificationsManager : MonoBehaviour
{
    /// <summary>
    /// Static, so achievements can be queued before an instance exists. A duplicate index stays in
    /// the list and gets its own banner.
    /// </summary>
    public static List<int> notifList = new List<int>();

    private static NotificationsManager instance;
    public RectTransform notificationBar;
    public Text nameText;
    public Text descriptionText;

    public Vector2 notifBarActivePosition;
    public Vector2 notifBarInActivePosition;

    /// <summary>
    /// Set before triggerNotification and cleared only by the last tween callback, which keeps
    /// Update from starting a second banner mid-animation.
    /// </summary>
    private bool notifInProgress = false;
    public static NotificationsManager getInstance()
    {
        return instance;
    }

    public void Start()
    {
        Resources.UnloadUnusedAssets();

        System.GC.Collect();


        if (instance)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        init();
    }

    public void init()
    {
        notificationBar.anchoredPosition = notifBarInActivePosition;
    }


    void Update()
    {
        if (!notifInProgress && (notifList.Count > 0))
        {
            notifInProgress = true;
            triggerNotification();
        }

    }

    public static void addNotifications(int achievementNumber)
    {
        notifList.Add(achievementNumber);

    }

    public void triggerNotification()
    {
        IEnumerator<int> enumerator = notifList.GetEnumerator();
        // Reads the front element without removing it, so the index stays queued until the
        // slide-out finishes.
        enumerator.MoveNext();
        int achievementNumber = enumerator.Current;
        nameText.text = "Achievement Complete: " + AchievementsManager.gameAchievements[achievementNumber].name;
        descriptionText.text = AchievementsManager.gameAchievements[achievementNumber].description;
        LeanTween.value(
                    notificationBar.gameObject,
                    notifBarInActivePosition,
                    notifBarActivePosition,
                    0.4f).setEase(LeanTweenType.easeInOutQuad)
                    .setOnUpdate((Vector2 newValue) => { notificationBar.anchoredPosition = newValue; })
                    .setOnComplete(() =>
                    {
                        print("Acheivement complete");
                        // Remove drops the first matching entry, which is the front one shown
                        // here.
                        LeanTween.value(
                            notificationBar.gameObject,
                            notifBarActivePosition,
                            notifBarInActivePosition,
                            0.65f).setDelay(2).setEase(LeanTweenType.easeInOutQuad)
                            .setOnUpdate((Vector2 newValue) => { notificationBar.anchoredPosition = newValue; })
                            .setOnComplete(() => { notifInProgress = false; notifList.Remove(achievementNumber); })
                        ;
                    })
                    ;
    }




}
