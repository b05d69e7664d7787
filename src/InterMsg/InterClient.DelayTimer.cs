/*
 * Applies queued delayed messages once due, as a timer-elapsed handler. Under timerMutex it scans
 * mDelayMsg, updates ghost HP and dead flags in mMap.mGhosts for injury and death messages, raises
 * the matching InterClientEvent call and removes each handled message, leaving messages not yet
 * due for a later tick.
 */
using System;
using System.Net.Sockets;
using InterPacket;
using System.Collections.Generic;
using System.Timers;

namespace InterMsg
{
	public partial class InterClient
	{
		void processDelayTimer(System.Object source, ElapsedEventArgs e)
		{
			timerMutex.WaitOne();
			uint curTime = getcurtime();
			Boolean raiseEvent = true;
			// The index advances only when a message stays, because RemoveRange shifts the next
			// message into slot i.
			for (int i=0;i<mDelayMsg.Count;)
			{
				Dictionary<object, object> msg1 = (Dictionary<object, object>)mDelayMsg[i];
				if (msg1 != null
				    && (int)msg1["tttime"] < curTime)
				{
					raiseEvent = true;
					switch ((int)msg1["msgid"])
					{
					case (int)InterMsgId.ID_CMD_INJURY:
					{
						lock (mMap.mGhosts)
						{
							if (mMap.mGhosts.ContainsKey (msg1["srcid"].ToString ()))
							{
								// A negative change only lowers HP: with newhp 40 and current HP
								// 30, HP stays 30 and no injury event is raised.
								if ((int)msg1["change"] < 0)
								{
									if ((int)msg1["newhp"] < mMap.mGhosts[msg1["srcid"].ToString ()].mHp)
									{
										mMap.mGhosts[msg1["srcid"].ToString ()].mHp = (int)msg1["newhp"];
										if (mMap.mGhosts[msg1["srcid"].ToString ()].mDead != 0)
										{
											mMap.mGhosts[msg1["srcid"].ToString ()].mHp = 0;
										}
									}
									else
										raiseEvent = false;
								}
								else
								{
									mMap.mGhosts[msg1["srcid"].ToString ()].mHp = (int)msg1["newhp"];
									if (mMap.mGhosts[msg1["srcid"].ToString ()].mDead != 0)
									{
										mMap.mGhosts[msg1["srcid"].ToString ()].mHp = 0;
									}
								}
							}
						}
						freshHPMP ();
						lock (mMap.mGhosts)
						{
							if (mMap.mGhosts.ContainsKey (msg1["srcid"].ToString ()))
							{
								// HP still negative after freshHPMP is clamped to zero.
								if (mMap.mGhosts[msg1["srcid"].ToString ()].mHp < 0)
								{
									mMap.mGhosts[msg1["srcid"].ToString ()].mHp = 0;
								}
							}
						}
						if (raiseEvent) InterClientEvent.Call_INJURY (msg1);
						break;
					}
					case (int)InterMsgId.ID_CMD_DIE:
					{
						msg1["change"] = 0;
						lock (mMap.mGhosts)
						{
							if (mMap.mGhosts.ContainsKey (msg1["srcid"].ToString ()))
							{
								// Records the HP lost as a negative change, e.g. -30 for a ghost
								// at 30 HP.
								msg1["change"] = -mMap.mGhosts[msg1["srcid"].ToString ()].mHp;
								mMap.mGhosts[msg1["srcid"].ToString ()].mHp = 0;
								mMap.mGhosts[msg1["srcid"].ToString ()].mDead = 1;
							}
						}
						InterClientEvent.Call_DIE (msg1);
						break;
					}
					}
					mDelayMsg.RemoveRange(i, 1);
				}
				else
					i++;
			}
			timerMutex.ReleaseMutex();
		}
	}
}
