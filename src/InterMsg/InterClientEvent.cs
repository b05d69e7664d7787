/*
 * Keeps one process-wide listener list and fans each notice out to it. Registration and removal
 * lock the list, and Raise copies it under the same lock before calling anyone, so listeners run
 * outside the lock and may add or remove listeners, themselves included, during dispatch; such
 * changes take effect from the next notice. Each Call_ method differs only in the fixed eMsg value
 * it passes to Raise, and the argument is handed on unchanged, null included. No call order is
 * required, and raising with no listeners does nothing.
 */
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
        /// <summary>
        /// Shared by all threads and also used as the lock object. Duplicates are allowed, so a
        /// listener added twice is called twice for every notice.
        /// </summary>
        static List<Action<int, object>> mListeners = new List<Action<int, object>>();

        public static void AddListener(Action<int, object> listener)
        {
            // Locking keeps Add from racing with Raise's copy or with a Remove on another thread.
            lock (mListeners)
            {
                mListeners.Add(listener);
            }
        }

        public static void RemoveListener(Action<int, object> listener)
        {
            lock (mListeners)
            {
                // Removes only the first equal delegate and does nothing if none matches, so
                // removal needs a delegate equal to the one added; a listener added twice stays
                // registered once after one call.
                mListeners.Remove(listener);
            }
        }

        static void Raise(eMsg type, object arg)
        {
            Action<int, object>[] listeners;
            lock (mListeners)
            {
                // The snapshot lets listeners run without holding the lock, so a slow listener
                // does not hold up other threads that are registering or removing listeners, and
                // changes made during the loop cannot disturb it.
                listeners = mListeners.ToArray();
            }
            foreach (Action<int, object> listener in listeners)
            {
                // Runs on the caller's thread in registration order; an exception thrown here
                // leaves Raise and reaches the Call_ caller, and later listeners in the snapshot
                // are not called for that notice.
                listener((int)type, arg);
            }
        }

        /// <summary>
        /// The enum value reaches listeners as an int, so a listener compares the type against
        /// (int) casts of eMsg values.
        /// </summary>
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
        public static void Call_NPC_TALK_WINDOW(object arg) { Raise(eMsg.eMsg_Net_NPC_TALK_WINDOW, arg); }
        public static void Call_NPC_TALK(object arg) { Raise(eMsg.eMsg_Net_NPC_TALK, arg); }
        public static void Call_PLAYER_TALK(object arg) { Raise(eMsg.eMsg_Net_PLAYER_TALK, arg); }
        public static void Call_TASK(object arg) { Raise(eMsg.eMsg_Net_TASK, arg); }
        public static void Call_NAME_ADD(object arg) { Raise(eMsg.eMsg_Net_NAME_ADD, arg); }
        public static void Call_NEW_FUNCTION(object arg) { Raise(eMsg.eMsg_Net_NEW_FUNCTION, arg); }
        public static void Call_SEVENDAY_WINDOW(object arg) { Raise(eMsg.eMsg_Net_SEVENDAY_WINDOW, arg); }
        public static void Call_OPEN_GUI_PANEL(object arg) { Raise(eMsg.eMsg_Net_OPEN_GUI_PANEL, arg); }
        public static void Call_ACTIVITY_LEVEL(object arg) { Raise(eMsg.eMsg_Net_ACTIVITY_LEVEL, arg); }
        public static void Call_MAIN_POWER(object arg) { Raise(eMsg.eMsg_Net_MAIN_POWER, arg); }
        public static void Call_SUIT_SKILL(object arg) { Raise(eMsg.eMsg_Net_SUIT_SKILL, arg); }
        public static void Call_ADD_ROTARY(object arg) { Raise(eMsg.eMsg_Net_ADD_ROTARY, arg); }
        public static void Call_OTHER_PLAYER(object arg) { Raise(eMsg.eMsg_Net_OTHER_PLAYER, arg); }
        public static void Call_PLAYER_INFO(object arg) { Raise(eMsg.eMsg_Net_PLAYER_INFO, arg); }
        public static void Call_TRADE_INVITE(object arg) { Raise(eMsg.eMsg_Net_TRADE_INVITE, arg); }
        public static void Call_CHINA_LIMIT(object arg) { Raise(eMsg.eMsg_Net_CHINA_LIMIT, arg); }
        public static void Call_VIP_INFO(object arg) { Raise(eMsg.eMsg_Net_VIP_INFO, arg); }
        public static void Call_SLOT_ADD(object arg) { Raise(eMsg.eMsg_Net_SLOT_ADD, arg); }
        public static void Call_SKILL_ADD(object arg) { Raise(eMsg.eMsg_Net_SKILL_ADD, arg); }
        public static void Call_REBORN(object arg) { Raise(eMsg.eMsg_Net_REBORN, arg); }
        public static void Call_GUIDE(object arg) { Raise(eMsg.eMsg_Net_GUIDE, arg); }
    }
}
