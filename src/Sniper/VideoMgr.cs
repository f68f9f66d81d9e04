/*
 * Tracks rewarded video ads until the server confirms their rewards. ShowUnityAds stores which ad
 * is playing in shared fields, registers OnUnityAdsCallBack with the platform and shows the ad.
 * The callback makes a video code and saves a pending entry in VideoData, which persists five
 * slots under prefsKey. CheckHasVideoNeedCertify sends one request for the first pending entry,
 * and each response handler clears that entry and calls it again, so pending entries are confirmed
 * one at a time. Both show paths and both completions raise listener events added through the
 * Register methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Sniper
{
  namespace Mgr
  {
    public class VideoMgr : BaseMgr<VideoMgr>
    {
      private NetMgr m_NetMgr
      {
        get
        {
          return SniperNetWork.Instance.NetMgr;
        }
      }
      private PlayerComData Game_PlayerComData
      {
        get
        {
          return GameData.Instance().PlayerComData;
        }
      }

      /// <summary>
      /// Shared by both ShowUnityAds overloads: only the latest call's values are kept, and
      /// OnUnityAdsCallBack reads whatever they hold when it runs.
      /// </summary>
      public VideoType Video_Type;
      public int VideoRewardId = -1;

      public int VideoIncentiveId = -1;

      public Item.ItemId.Video Item_Video;
      public FileType.UserItem.ComItem VideoIncentiveItem = new FileType.UserItem.ComItem();
      public Item.ItemId.VideoIncentive Item_VideoIncentive = Item.ItemId.VideoIncentive.DailyBonus;

      private VideoData m_VideoData;

      private System.Action<Item.ItemId.Video, int> onShowVideo;
      private System.Action<Item.ItemId.Video, int> onShowVideoSuccess;
      private System.Action<Item.ItemId.VideoIncentive, int, FileType.UserItem.ComItem> onShowVideoIncentive;
      private System.Action<Item.ItemId.VideoIncentive, int, FileType.UserItem.ComItem> onShowVideoIncentiveSuccess;

      public VideoMgr() : base()
      {
        m_VideoData = RWData.Load<VideoData>(VideoData.prefsKey);
      }

      public void ShowUnityAds(Item.ItemId.Video itemVideo, int videoRewardId)
      {
        Video_Type = VideoType.Common;

        Item_Video = itemVideo;
        VideoRewardId = videoRewardId;

        Platform.Instance.ClearOnUnityAdsCallBackListener();
        Platform.Instance.RegisterOnUnityAdsCallBackListener(OnUnityAdsCallBack);

        Platform.ShowUnityAds();

        // Raised right after the ad is requested, before it completes; completion raises
        // onShowVideoSuccess from the callback instead.
        if (null != onShowVideo)
        {
          onShowVideo(Item_Video, VideoRewardId);
        }
      }

      public void ShowUnityAds(Item.ItemId.VideoIncentive itemVideoIncentive, int videoIncentiveId, int itemType, int itemId, int itemNum = 1)
      {
        Video_Type = VideoType.Incentive;

        Item_VideoIncentive = itemVideoIncentive;
        VideoIncentiveId = videoIncentiveId;
        // itemNum is kept here for listeners, but the pending entry saved on completion always
        // records a count of 1.
        VideoIncentiveItem.UpdateData(itemType, itemId, itemNum);

        Platform.Instance.ClearOnUnityAdsCallBackListener();
        Platform.Instance.RegisterOnUnityAdsCallBackListener(OnUnityAdsCallBack);

        Platform.ShowUnityAds();

        if (null != onShowVideoIncentive)
        {
          onShowVideoIncentive(Item_VideoIncentive, VideoIncentiveId, VideoIncentiveItem);
        }
      }

      public void OnUnityAdsCallBack()
      {
        // Server time in milliseconds plus 0 to 99, since the int Random.Range excludes 100. For
        // example, 1000000 + 42 = 1000042; being positive, the code marks the saved entry as
        // pending.
        long videoCode = TimeUtil.CurrentTimeMills_Server() + Random.Range(0, 100);

        if (VideoType.Common == Video_Type)
        {
          Game_PlayerComData.WatchedVideo(Item_Video);

          // Nothing is saved if this code is already stored or all five slots are in use.
          m_VideoData.AddVideoReward(VideoRewardId, videoCode);

          switch (Item_Video)
          {
            case Item.ItemId.Video.Gold:
              break;
            case Item.ItemId.Video.Diamond:
              break;
            case Item.ItemId.Video.Box:
              break;
            default:
              break;
          }

          if (null != onShowVideoSuccess)
          {
            onShowVideoSuccess(Item_Video, VideoRewardId);
          }
        }
        else if (VideoType.Incentive == Video_Type)
        {
          // Stores the incentive item's type and id; the count sent to the server later is always
          // 1.
          m_VideoData.AddVideoIncentiveReward(VideoIncentiveId, videoCode, VideoIncentiveItem.m_Type, VideoIncentiveItem.m_Id);

          switch (Item_VideoIncentive)
          {
            case Item.ItemId.VideoIncentive.DailyBonus:
              break;
            case Item.ItemId.VideoIncentive.ReduceVsTime:
              break;
            case Item.ItemId.VideoIncentive.FreeEnterTour:
              break;
            default:
              break;
          }

          if (null != onShowVideoIncentiveSuccess)
          {
            onShowVideoIncentiveSuccess(Item_VideoIncentive, VideoIncentiveId, VideoIncentiveItem);
          }
        }
      }

      public void CheckHasVideoNeedCertify()
      {
        VideoItem tempVideoItem;

        // Only the first pending slot in array order is sent; the response handlers call back here
        // to send the next one.
        if (m_VideoData.CheckHasVideoNeedCertify(out tempVideoItem))
        {
          if (VideoType.Common == tempVideoItem.m_VideoType)
          {
            SendVideoReward(tempVideoItem.m_VideoRewardId, tempVideoItem.m_VideoCode);
          }
          else if (VideoType.Incentive == tempVideoItem.m_VideoType)
          {
            SendVideoIncentiveReward(
              tempVideoItem.m_VideoIncentiveId,
              tempVideoItem.m_VideoCode,
              tempVideoItem.m_VideoIncentiveItem.m_Type,
              tempVideoItem.m_VideoIncentiveItem.m_Id);
          }
        }
      }

      public void SendVideoReward(int videoRewardId, long videoCode)
      {
        // The code travels as a decimal string, and the response handlers parse it back to find
        // the slot.
        m_NetMgr.SendVideoRewardRequest(videoRewardId, videoCode.ToString());
      }

      public void SendVideoIncentiveReward(int videoIncentiveId, long videoCode, int videoIncentiveItemType, int videoIncentiveItemId)
      {
        m_NetMgr.SendVideoIncentiveRewardRequest(videoIncentiveId, videoCode.ToString(), videoIncentiveItemType, videoIncentiveItemId, 1);
      }

      public void Handle_VideoReward(ProtoBuf.CCGetVideoRewardResponse response)
      {
        // Ok and ErrorRewarded are both treated as confirmed. Any other result leaves the entry
        // pending and stops the chain until CheckHasVideoNeedCertify is called again.
        switch ((State.ResponseResult) response.Result)
        {
          case State.ResponseResult.Ok:
          case State.ResponseResult.ErrorRewarded:

            // A null or empty code is read as 0, which matches no slot holding -1 or a generated
            // positive code.
            VideoItem tempVideoItem = m_VideoData.GetVideoItem(long.Parse(string.IsNullOrEmpty(response.VideoCode) ? "0" : response.VideoCode));

            if (null != tempVideoItem)
            {
              // The reward comes from the local config for the stored reward id, not from the
              // response.
              Game_PlayerComData.UpdateRewardItem(GetVideoReward(tempVideoItem.m_VideoRewardId));
            }

            // Frees the slot (its code goes back to -1) before the next pending entry is sent.
            m_VideoData.CheckVideoCertifySuccess(long.Parse(string.IsNullOrEmpty(response.VideoCode) ? "0" : response.VideoCode));

            CheckHasVideoNeedCertify();
            break;
        }
      }

      public void Handle_VideoIncentiveReward(ProtoBuf.CCGetVideoIncentiveRewardResponse response)
      {
        switch ((State.ResponseResult) response.Result)
        {
          case State.ResponseResult.Ok:
          case State.ResponseResult.ErrorRewarded:
          case State.ResponseResult.ErrorHasGainFreeTicket:

            VideoItem tempVideoItem = m_VideoData.GetVideoItem(long.Parse(string.IsNullOrEmpty(response.VideoCode) ? "0" : response.VideoCode));

            // The matching panel opens only if the stored item has type 8, the player holds at
            // least one free ticket for that item id, and the match field panel exists. The slot
            // is cleared either way.
            if (null != tempVideoItem && 8 == (tempVideoItem.m_VideoIncentiveItem.m_Type) &&
                 0 < Game_PlayerAssetData.GetFreeEnterTickets(tempVideoItem.m_VideoIncentiveItem.m_Id).m_Num &&
                 null != UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UIMatchField)
               )
            {
              Game_GameStateMgr.ArenaId = tempVideoItem.m_VideoIncentiveItem.m_Id;
              // The game mode is the room type of the arena config entry keyed by the item id.
              Game_GameStateMgr.GameMode = (State.GameMode) Game_ConfigFileMgr.ArenaCfg[tempVideoItem.m_VideoIncentiveItem.m_Id].m_RoomType;
              UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIMatching, UIMgr.UIPanelMode.SubPanel_Cache);
            }

            m_VideoData.CheckVideoCertifySuccess(long.Parse(string.IsNullOrEmpty(response.VideoCode) ? "0" : response.VideoCode));

            CheckHasVideoNeedCertify();
            break;
        }
      }

      /// <summary>
      /// Returns a list with one reward built from the config entry (state 0), or an empty list if
      /// that entry is null.
      /// </summary>
      private IList<ProtoBuf.CCRewardItem> GetVideoReward(int videoRewardId)
      {
        IList<ProtoBuf.CCRewardItem> list = new List<ProtoBuf.CCRewardItem>();

        FileType.ConfigItem.VideoRewardCfgItem tempVideoRewardCfgItem = Game_ConfigFileMgr.VideoRewardCfg[videoRewardId];

        if (null != tempVideoRewardCfgItem)
        {
          ProtoBuf.CCItem rewardsItem = ProtoBuf.CCItem.CreateBuilder()
                                        .SetType(tempVideoRewardCfgItem.m_RewardsItem.m_Type)
                                        .SetId(tempVideoRewardCfgItem.m_RewardsItem.m_Id)
                                        .SetNum(tempVideoRewardCfgItem.m_RewardsItem.m_Num)
                                        .Build();

          ProtoBuf.CCRewardItem rewardItem = ProtoBuf.CCRewardItem.CreateBuilder()
                                             .SetItem(rewardsItem)
                                             .SetState(0)
                                             .Build();

          list.Add(rewardItem);
        }

        return list;
      }

      /// <summary>
      /// A null listener is refused with false. Otherwise += adds it, so registering the same
      /// listener twice makes it fire twice.
      /// </summary>
      public bool RegisterOnShowVideoListener(System.Action<Item.ItemId.Video, int> listener)
      {
        if (null == listener)
        {
          return false;
        }

        onShowVideo += listener;

        return true;
      }

      /// <summary>
      /// -= removes one registration. Removing a listener that was never added changes nothing and
      /// still returns true.
      /// </summary>
      public bool UnRegisterOnShowVideoListener(System.Action<Item.ItemId.Video, int> listener)
      {
        if (null == listener)
        {
          return false;
        }

        onShowVideo -= listener;

        return true;
      }

      public bool RegisterOnShowVideoSuccessListener(System.Action<Item.ItemId.Video, int> listener)
      {
        if (null == listener)
        {
          return false;
        }

        onShowVideoSuccess += listener;

        return true;
      }

      public bool UnRegisterOnShowVideoSuccessListener(System.Action<Item.ItemId.Video, int> listener)
      {
        if (null == listener)
        {
          return false;
        }

        onShowVideoSuccess -= listener;

        return true;
      }

      /// <summary>
      /// Same pattern as the common-video listeners, for events raised by the incentive
      /// ShowUnityAds overload.
      /// </summary>
      public bool RegisterOnShowVideoIncentiveListener(System.Action<Item.ItemId.VideoIncentive, int, FileType.UserItem.ComItem> listener)
      {
        if (null == listener)
        {
          return false;
        }

        onShowVideoIncentive += listener;

        return true;
      }

      public bool UnRegisterOnShowVideoIncentiveListener(System.Action<Item.ItemId.VideoIncentive, int, FileType.UserItem.ComItem> listener)
      {
        if (null == listener)
        {
          return false;
        }

        onShowVideoIncentive -= listener;

        return true;
      }

      public bool RegisterOnShowVideoIncentiveSuccessListener(System.Action<Item.ItemId.VideoIncentive, int, FileType.UserItem.ComItem> listener)
      {
        if (null == listener)
        {
          return false;
        }

        onShowVideoIncentiveSuccess += listener;

        return true;
      }

      public bool UnRegisterOnShowVideoIncentiveSuccessListener(System.Action<Item.ItemId.VideoIncentive, int, FileType.UserItem.ComItem> listener)
      {
        if (null == listener)
        {
          return false;
        }

        onShowVideoIncentiveSuccess -= listener;

        return true;
      }
    }

    /// <summary>
    /// One persisted pending-video slot. m_VideoType tells whether the common field (reward id) or
    /// the incentive fields (id and item) apply.
    /// </summary>
    public class VideoItem
    {
      public VideoType m_VideoType;

      public int m_VideoRewardId = -1;
      public Item.ItemId.Video m_Item_Video;

      public int m_VideoIncentiveId = -1;
      public FileType.UserItem.ComItem m_VideoIncentiveItem;
      public Item.ItemId.VideoIncentive m_Item_VideoIncentive;

      /// <summary>
      /// -1 marks a free slot and a positive value a pending entry. GetVideoItem(-1) finds free
      /// slots, and CheckHasVideoNeedCertify looks for values above 0.
      /// </summary>
      public long m_VideoCode = -1;

      public VideoItem()
      {
        m_VideoCode = -1;
        m_VideoIncentiveItem = new FileType.UserItem.ComItem();
      }
    }

    /// <summary>
    /// Persisted list of pending video rewards, saved with Save(prefsKey) after every change and
    /// loaded by VideoMgr's constructor.
    /// </summary>
    public class VideoData : RWData
    {
      public static readonly string prefsKey = "VideoData";

      /// <summary>
      /// Fixed at five slots: when all five hold codes, the Add methods drop any further video.
      /// </summary>
      public VideoItem[] list_VideoItem = new VideoItem[5];

      public VideoData()
      {
        for (int i = 0, max = list_VideoItem.Length; i < max; i++)
        {
          list_VideoItem[i] = new VideoItem();
        }
      }

      public void AddVideoReward(int videoRewardId, long videoCode)
      {
        // A code already stored is ignored, so a repeated callback with the same code adds no
        // second entry.
        if (null != GetVideoItem(videoCode))
        {
          return;
        }

        // Takes the first free slot, the one whose code is -1.
        VideoItem tempVideoItem = GetVideoItem(-1);

        if (null == tempVideoItem)
        {
          return;
        }
        else
        {
          tempVideoItem.m_VideoType = VideoType.Common;

          tempVideoItem.m_VideoRewardId = videoRewardId;
          tempVideoItem.m_VideoCode = videoCode;

          Save(prefsKey);
        }
      }

      public void AddVideoIncentiveReward(int videoIncentiveId, long videoCode, int videoIncentiveItemType, int videoIncentiveItemId)
      {
        if (null != GetVideoItem(videoCode))
        {
          return;
        }

        VideoItem tempVideoItem = GetVideoItem(-1);

        if (null == tempVideoItem)
        {
          return;
        }
        else
        {
          tempVideoItem.m_VideoType = VideoType.Incentive;

          tempVideoItem.m_VideoIncentiveId = videoIncentiveId;
          tempVideoItem.m_VideoCode = videoCode;

          tempVideoItem.m_VideoIncentiveItem.UpdateData(videoIncentiveItemType, videoIncentiveItemId, 1);

          Save(prefsKey);
        }
      }

      public bool CheckHasVideoNeedCertify(out VideoItem videoItem)
      {
        for (int i = 0, max = list_VideoItem.Length; i < max; i++)
        {
          // Only codes above 0 count, so a slot holding 0 would be neither pending nor free.
          if (0 < list_VideoItem[i].m_VideoCode)
          {
            videoItem = list_VideoItem[i];
            return true;
          }
        }

        videoItem = null;
        return false;
      }

      public bool CheckVideoCertifySuccess(long videoCode)
      {
        VideoItem tempVideoItem = GetVideoItem(videoCode);

        // Returns false and saves nothing when no slot holds the code.
        if (null == tempVideoItem)
        {
          return false;
        }
        else
        {
          tempVideoItem.m_VideoCode = -1;

          Save(prefsKey);
          return true;
        }
      }

      /// <summary>
      /// Linear search that returns the first slot whose code equals the argument, or null.
      /// </summary>
      public VideoItem GetVideoItem(long videoCode)
      {
        for (int i = 0, max = list_VideoItem.Length; i < max; i++)
        {
          if (videoCode == list_VideoItem[i].m_VideoCode)
          {
            return list_VideoItem[i];
          }
        }

        return null;
      }
    }
  }
}
