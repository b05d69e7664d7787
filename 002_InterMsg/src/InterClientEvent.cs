using System;
using System.Collections.Generic;

namespace InterMsg
{
    /// <summary>
    /// Hands each server notice to the registered listeners as (message type, argument); the
    /// message type is the notice's eMsg value. Calls come from the socket and timer threads, so a
    /// listener queues what it gets for the main thread (UIMsgReceive.interToui does).
    /// </summary>
    public static class InterClientEvent
    {
        static List<Action<int, object>> mListeners = new List<Action<int, object>>();

        public static void AddListener(Action<int, object> listener)
        {
            lock (mListeners)
            {
                mListeners.Add(listener);
            }
        }

        public static void RemoveListener(Action<int, object> listener)
        {
            lock (mListeners)
            {
                mListeners.Remove(listener);
            }
        }

        static void Raise(eMsg type, object arg)
        {
            Action<int, object>[] listeners;
            lock (mListeners)
            {
                listeners = mListeners.ToArray();
            }
            foreach (Action<int, object> listener in listeners)
            {
                listener((int)type, arg);
            }
        }

        public static void Call_INJURY(object arg) { Raise(eMsg.eMsg_Net_INJURY, arg); }
        public static void Call_DIE(object arg) { Raise(eMsg.eMsg_Net_DIE, arg); }
        public static void Call_NOTIFY_DISCONNECT(object arg) { Raise(eMsg.eMsg_Net_NOTIFY_DISCONNECT, arg); }
        public static void Call_NOTIFY_ITEM_STRONG_INFO(object arg) { Raise(eMsg.eMsg_Net_NOTIFY_ITEM_STRONG_INFO, arg); }
        public static void Call_NOTIFY_GEM_FUSION_INFO(object arg) { Raise(eMsg.eMsg_Net_NOTIFY_GEM_FUSION_INFO, arg); }
        public static void Call_NOTIFY_SHOW_GIFT_LIST(object arg) { Raise(eMsg.eMsg_Net_NOTIFY_SHOW_GIFT_LIST, arg); }
        public static void Call_NOTIFY_WORLDLEVEL_EFFECT(object arg) { Raise(eMsg.eMsg_Net_NOTIFY_WORLDLEVEL_EFFECT, arg); }
        public static void Call_ITEM_CHANGE(object arg) { Raise(eMsg.eMsg_Net_ITEM_CHANGE, arg); }
        public static void Call_CONSIGN_ITEM_CHANGE(object arg) { Raise(eMsg.eMsg_Net_CONSIGN_ITEM_CHANGE, arg); }
        public static void Call_CONSIGN_BUY_ITEM_CHANGE(object arg) { Raise(eMsg.eMsg_Net_CONSIGN_BUY_ITEM_CHANGE, arg); }
        public static void Call_TRADE_INFO(object arg) { Raise(eMsg.eMsg_Net_TRADE_INFO, arg); }
        public static void Call_MAP_ENTER(object arg) { Raise(eMsg.eMsg_Net_MAP_ENTER, arg); }
        public static void Call_MAP_LEAVE(object arg) { Raise(eMsg.eMsg_Net_MAP_LEAVE, arg); }
        public static void Call_MAP_MOVE(object arg) { Raise(eMsg.eMsg_Net_MAP_MOVE, arg); }
        public static void Call_MAP_SKILL(object arg) { Raise(eMsg.eMsg_Net_MAP_SKILL, arg); }
        public static void Call_MAP_HP(object arg) { Raise(eMsg.eMsg_Net_MAP_HP, arg); }
        public static void Call_MAP_MOUNT(object arg) { Raise(eMsg.eMsg_Net_MAP_MOUNT, arg); }
    }
}
