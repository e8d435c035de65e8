/*
 * Turns raw server packets into typed messages and passes them on through the RallatorContext
 * singleton. ProcessPacket switches on the packet's service number. Services with their own case
 * are decoded into a fixed message type and dispatched as a KEvent whose id is that same service
 * number, and a few of them first write parsed values into the context, or write values without
 * dispatching at all. Every other service goes through GetKEventFromData, which combines
 * GetEventIdFromServiceId (a translated event id) with GetTypeOfProtoFromServiceId (the message
 * type to decode). An exception escaping any case is logged and the socket is disconnected, so a
 * body that fails to decode ends the session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ProtoBuf;
using rallator.proto;
/// <summary>
/// The class routes each server packet by its service number. It decodes the packet into its
/// message type, updates the shared RallatorContext state where needed, and forwards a KEvent.
/// </summary>
public class InputHandler
{

		/// <summary>
		/// Holds no state. Everything this class reads or writes lives in the RallatorContext
		/// singleton or in StaticData, so any instance behaves the same as any other.
		/// </summary>
		public InputHandler ()
		{

		}
    /// <summary>
    /// Receives an already decoded CommonVectorValue and makes its integer values the new card
    /// legend. ProcessPacket calls it for service 20005. The 20005 action inside ParseMoneyConfig
    /// reaches the same end state by its own code.
    /// </summary>
    void ParsePriceLegend(CommonVectorValue proto)
    {
        try
        {
          
            // A new list is assigned before copying, so earlier legend entries are dropped, not
            // merged. If AddRange throws, for example because lstIntValue is null, the context
            // keeps this new, empty list.
            RallatorContext.GetInstance().lstCardLegend = new List<long>();
            RallatorContext.GetInstance().lstCardLegend.AddRange(proto.lstIntValue);
  
        }
        catch (Exception e)
        {
            // The exception is caught here and only its message is logged. Unlike a failure that
            // reaches ProcessPacket's handler, it does not disconnect the session.
            Debug.Log(e.Message);
        }
    }
		/// <summary>
		/// Walks a ListAction in which each entry carries its own service number and its own
		/// serialized body. Each body is decoded by that inner number. Only 20003, 20005 and 20007
		/// are acted on, and any other inner service is skipped without a log. One try block wraps
		/// the whole loop, so an exception in one entry stops every entry after it, and the failure
		/// is only logged.
		/// </summary>
		void ParseMoneyConfig(ListAction proto)
		{
				try 
				{
						// Entries are handled in list order. If the same inner service appears
						// twice, the later entry's lists replace those built by the earlier one,
						// because each case recreates its target list.
						for(int i = 0; i < proto.aAction.Count; i++)
						{
								// The inner service number selects the message shape of that
								// entry's data bytes, independently of the outer packet's service
								// number.
								switch(proto.aAction[i].service){

										case 20003: 
										{
												// The list is recreated before the body is decoded.
												// If decoding fails, lstSmsLegend stays empty, and
												// the catch at the end of the method stops the
												// remaining entries.
												RallatorContext.GetInstance().lstSmsLegend = new List<long>();
										
												// Each action's data is a nested serialized message.
												// It is decoded with its own stream and serializer,
												// separately from the outer ListAction.
												using(MemoryStream mem = new MemoryStream(proto.aAction[i].data))
												{
					
														BmLibSerializer BmLibSerializer = new BmLibSerializer();
	
														CommonVectorValue commonVectorValue = (CommonVectorValue) BmLibSerializer.Deserialize (mem, null, typeof (CommonVectorValue));
					
														// The integer values become the SMS legend. The
														// string values of the same message are then added
														// to lstSmsSyntaxLegend.
														RallatorContext.GetInstance().lstSmsLegend.AddRange(commonVectorValue.lstIntValue);
														// lstSmsSyntaxLegend is added to as it stands. In
														// this case only lstSmsLegend is replaced with a
														// fresh list.
														RallatorContext.GetInstance().lstSmsSyntaxLegend.AddRange(commonVectorValue.lstStringValue);
					
												}
										}
										break;
 
										case 20005: 
										{
												// This has the same effect as ParsePriceLegend: the
												// card legend is replaced by this action's integer
												// values.
												RallatorContext.GetInstance().lstCardLegend = new List<long>();
										
												using(MemoryStream mem = new MemoryStream(proto.aAction[i].data))
												{
													
														BmLibSerializer BmLibSerializer = new BmLibSerializer();
	
														CommonVectorValue commonVectorValue = (CommonVectorValue) BmLibSerializer.Deserialize (mem, null, typeof (CommonVectorValue));
					
														RallatorContext.GetInstance().lstCardLegend.AddRange(commonVectorValue.lstIntValue);
					
												}
										}
										break;
							
                                        case 20007: 
										{
									
										 
												using(MemoryStream mem = new MemoryStream(proto.aAction[i].data))
												{
					
														BmLibSerializer BmLibSerializer = new BmLibSerializer();
	
														// The 20007 body is a list of vectors. Index 0
														// describes card cashouts and index 1 describes item
														// cashouts, and both are read below.
														LstCommonVectorValue lstCommonVectorValue = (LstCommonVectorValue) BmLibSerializer.Deserialize (mem, null, typeof (LstCommonVectorValue));
														
                                                        // With fewer than two vectors, this break leaves the
                                                        // inner switch. The using block still disposes the
                                                        // stream, the existing cashout lists in the context
                                                        // are kept as they were, and the for loop moves on
                                                        // to the next action.
                                                        if(lstCommonVectorValue.lstCommonVector.Count < 2)
														{
																break;
														}
                                                        CommonVectorValue commonCardCashout = lstCommonVectorValue.lstCommonVector[0];

                                                        CommonVectorValue commonCachout = lstCommonVectorValue.lstCommonVector[1];


                                                        // The card cashout list is replaced only once the
                                                        // two vectors are known to exist. A short message
                                                        // therefore never empties it.
                                                        RallatorContext.GetInstance().lstCardCashout = new List<CardCashout>();

                                                        // Records are read in pairs: two strings and two
                                                        // integers go into each cashout record.
                                                        const int moder = 2;

                                                        // Worked trace: strings [s0, s1, s2, s3] and ints
                                                        // [10, 100, 20, 200] give 2 outer and 2 inner
                                                        // passes, so four CardCashout records. Each string
                                                        // pair (issuer, issuername) is combined with each
                                                        // integer pair (card, xu).
                                                        for (int i1 = 0; i1 < commonCardCashout.lstStringValue.Count / moder; i1++)
                                                        {
                                                            for (int j = 0; j < commonCardCashout.lstIntValue.Count / moder; j++)
                                                            {

                                                                CardCashout c = new CardCashout();

                                                                // The even position holds the issuer and the next
                                                                // odd position its issuername. The integers follow
                                                                // the same layout, card then xu. With an odd count,
                                                                // integer division leaves the last value unread.
                                                                c.issuer = commonCardCashout.lstStringValue[i1 * moder];

                                                                c.issuername = commonCardCashout.lstStringValue[i1 * moder + 1];

                                                                c.card = commonCardCashout.lstIntValue[j * moder];

                                                                c.xu = commonCardCashout.lstIntValue[j * moder + 1];

                                                                RallatorContext.GetInstance().lstCardCashout.Add(c);

                                                            }

                                                        }

                                                        // The item list is also replaced with a fresh list.
                                                        // It is built from the second vector, and the loop
                                                        // count comes from that vector's integer values.
                                                        RallatorContext.GetInstance().lstItemCashout = new List<ItemCashout>();

                                                        // Each pass takes the pair of strings and the pair
                                                        // of integers at the same positions j*2 and j*2+1.
                                                        for (int j = 0; j < commonCachout.lstIntValue.Count / moder; j++)
                                                        {

                                                            ItemCashout c = new ItemCashout();

                                                            // Example: strings [n0, i0, n1, i1] and ints [5, 50,
                                                            // 6, 60] make two items, (name n0, image i0, key 5,
                                                            // xu 50) and (name n1, image i1, key 6, xu 60).
                                                            c.name = commonCachout.lstStringValue[j * moder];

                                                            c.image = commonCachout.lstStringValue[j * moder + 1];

                                                            c.key = commonCachout.lstIntValue[j * moder];

                                                            c.xu = commonCachout.lstIntValue[j * moder + 1];

                                                            RallatorContext.GetInstance().lstItemCashout.Add(c);

                                                        }


												}
										}
                                        break;
								}
						}
				}
				catch (Exception e ) 
				{
						// Only e.Message is logged, without a stack trace. Lists this method
						// already replaced keep whatever they hold at the point of failure.
						Debug.Log(e.Message);
				}
		}

		/// <summary>
		/// Builds the event for services that ProcessPacket has no dedicated case for, and also for
		/// service 91. The event id comes from GetEventIdFromServiceId, which yields -1 for
		/// unmapped services. The payload type comes from GetTypeOfProtoFromServiceId. Every path
		/// shown returns a new KEvent; a body that fails to decode throws to the caller instead.
		/// </summary>
		KEvent GetKEventFromData(int serviceId, byte[] data)
		{
				#region
				// A null body still produces an event carrying only the translated id, so
				// listeners are notified of services that carry no data.
				if (data == null)
				{
 
						// Even with no body, the id is translated through the mapping, not taken
						// as the raw service number.
						int eventID = GetEventIdFromServiceId (serviceId);
				
						return new KEvent(eventID);
				}
 
				using(MemoryStream mem = new MemoryStream(data))
				{
 
						BmLibSerializer BmLibSerializer = new BmLibSerializer();
 
						// The id lookup runs before the type lookup. An unknown service therefore
						// logs twice, once from each lookup, before the event is built.
						int eventId = GetEventIdFromServiceId (serviceId);
 
						Type type = GetTypeOfProtoFromServiceId (serviceId); 
 
						// With no known type, the body is ignored and the event has no payload.
						// Example: service 4 is missing from the id map and has an explicit null
						// type, so the result is KEvent(-1) without a decoded body.
						if (type == null) 
						{
								return new KEvent(eventId);
						}
						// The result is typed only as object. Listeners cast dataObject back to
						// the type chosen in GetTypeOfProtoFromServiceId, so changing an entry
						// there changes what they receive.
						object obj = BmLibSerializer.Deserialize (mem, null, type);
					
						KEvent evt = new KEvent(eventId, obj);
						
					 
						return evt;
				}
				#endregion
 
 
		}

		/// <summary>
		/// These constants are used both as case labels in ProcessPacket and as the ids of the
		/// events those cases dispatch. For these services the event id therefore equals the
		/// service number.
		/// </summary>
		public const int TAIXIU_GETSTATE = 248;
		public const int GET_PERSION_HISTORY_TAIXIUALL = 23802;
		public const int TAIXIU_HISTORY_DETAIL = 323;
		public const int TAIXIU_ALL_JOIN = 322;
		public const int TAIXIU_ALL_LEAVE = 321;
		public const int TAIXIU_DAT_CUA = 246;
		public const int GET_TAIXIU_RESULT = 247;
		/// <summary>
		/// This is the main dispatcher. Services whose results must be stored in RallatorContext are
		/// handled explicitly, and all others fall through to the generic mapping.
		/// </summary>
		public void ProcessPacket(K2Packet packet)
		{
				#region
				// This one handler covers every case. An exception, such as a body that does not
				// decode or an index past the end of a list, is logged with its stack trace and
				// then the socket is disconnected.
				try
				{
				// Dedicated cases pass the service number straight through as the event id. Only
				// the default path and service 91 translate it through GetEventIdFromServiceId.
				// Moving a service into or out of a dedicated case therefore changes the id its
				// listeners receive.
				switch(packet.serviceId)
				{
						// The body is a ListAction and is dispatched unchanged, with no state
						// stored in the context.
						case 95://TCP_BOARDCAST_TOP1_GKEVENT
						{
								 
								using(MemoryStream stream = new MemoryStream(packet.body))
								{

				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										ListAction listData = (ListAction)BmLibSerializer.Deserialize (stream, null, typeof (ListAction));
										 
										KEvent evt = new KEvent(packet.serviceId, listData);

										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// The body is a ListAction of nested actions. ParseMoneyConfig stores
						// their contents in the context, and no event is dispatched for this
						// service, so listeners see the new values only by reading the context.
						case 20001://SERVICE_GET_PRICE_LIST_CARD_GKEVENT
						{
								 
                                using (MemoryStream stream = new MemoryStream(packet.body))
                                {


                                    BmLibSerializer BmLibSerializer = new BmLibSerializer();

                                    ListAction listData = (ListAction)BmLibSerializer.Deserialize(stream, null, typeof(ListAction));

                                    ParseMoneyConfig(listData);

                                }	
						}
						break;
						// Every service in this group has the same shape: the body is decoded as
						// CommonVectorValue and dispatched under its own service number.
						case 10024://get_comment_list
						case 10025://get_comment_list
						case 203://GET_PATH_SUB_WEB_GKEVENT
						case 204://GET_PATH_SUB_WEB_GKEVENT
						case 207:
						case 210://LISTCARDS_GKEVENT
						case 211://LISTCARDS_GKEVENT
						case 3601://PREPARE_DIEMDANH_GKEVENT
						case 3610://GET_NOTIFY_DIEM_DANH_GKEVENT
						case 3611://GET_INCREMENT_MONEY_GKEVENT
						case 10090://GET_SERVER_CONFIG_GKEVENT
						case 10091://UPDATE_SERVER_CONFIG_GKEVENT
						case 30005://GET_SERVER_CONFIG_GKEVENT02
						case 30006://UPDATE_SERVER_CONFIG_GKEVENT02
						case 64002://CLIENT_LOG_GKEVENT
						case 23://GET_LIST_IAP_GKEVENT
						case 3620://TRANSFER_GKEVENT
						case 23900://GetinfoPlay
						{
								// The stream wraps packet.body directly. A null body makes the
								// MemoryStream constructor throw, which the handler above turns
								// into a disconnect.
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(packet.serviceId, commonVectorValue);

										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// These game services use the same decode-and-forward shape as the
						// previous group. They are kept as a separate case, but their effect is
						// identical.
						case 10049:
						case 10050:
						case 10051:
						case 10052://XOCDIA
						case 10053://XOCDIA
						case 10054://XOCDIA
						case 10055://XOCDIA
						case 10056://XOCDIA
						case 10057://XOCDIA
						case 10058://XOCDIA
						case 10060://BAU_CUA
						case 10061://BAU_CUA
						case 10062://BAU_CUA
						case 10063://BAU_CUA
						case 10064://BAU_CUA
						case 10067://MINI POKER
						case 10068://MINI POKER
						case 10070:
						case 10076://SERVICE_MESSAGE_INBOX
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(packet.serviceId, commonVectorValue);

										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// The mail data and delete services carry a ListAction, not a vector, so
						// listeners must cast the payload to ListAction.
						case 10010://GET_MAIL_DATA_GKEVENT
						case 10011://DELETE_MAIL_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										ListAction listData = (ListAction)BmLibSerializer.Deserialize (stream, null, typeof (ListAction));
										 
										KEvent evt = new KEvent(packet.serviceId, listData);

										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// 10029 carries a LstCommonVectorValue, a list of vectors. The list is
						// forwarded whole without being split.
						case 10029:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										LstCommonVectorValue listCommonVectorValue = (LstCommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (LstCommonVectorValue));
										 
										KEvent evt = new KEvent(packet.serviceId, listCommonVectorValue);

										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// This group is also decoded as CommonVectorValue and dispatched under its
						// own service number. Nothing in the context is touched.
						case 10014://GET_MAIL_DATA_GKEVENT01
						case 10015://CLIENT_DELETE_MAIL_GKEVENT01
						case 10016:
						case 10017://CLIENT_DELETE_MAIL_GKEVENT
						case 10018:
						case 10019://CLIENT_DELETE_MAIL_GKEVENT01
						case 10020://LIST_USER_GKEVENT
						case 10021://LIST_USER_GKEVENT
						case 10022://JOIN_GROUP_REQUEST_GKEVENT
						case 10023://JOIN_GROUP_RESULT_GKEVENT
						case 10026://GET_MAIL_DATA_GKEVENT02
						case 10027://CLIENT_DELETE_MAIL_GKEVENT02
						case 10028://REMOVE_ALL_MAIL_GKEVENT
						case 3525://OPEN_GAME_PAGE_EVENT
						case 3563://HISTORY_TREO_GKEVENT
						case 3600://TAI_APP_NEW_GKEVENT
						case 20008://GET_GAME_HU_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(packet.serviceId, commonVectorValue);

										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// This group, too, is decoded as CommonVectorValue and forwarded unchanged
						// under the incoming service number.
						case 3602://POPUP_KHAO_SAT_GKEVENT
						case 4000://GET_ALL_SERVICE_DANHCHO_BONG_MAU_GKEVENT
						case 4001://SELL_VND_GKEVENT
						case 4002://GET_ALL_SERVICE_DANHCHO_BONG_MAU_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(packet.serviceId, commonVectorValue);

										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// This range is forwarded as CommonVectorValue. 23353 falls inside the
						// same numeric range but is left out of this group because its body has a
						// different type.
						case 23350://LISTCARDS_GKEVENT
						case 23351://LISTCARDS_GKEVENT
						case 23352://LISTCARDS_GKEVENT
						case 23354://LISTCARDS_GKEVENT
						case 23355:
						case 23356:
						case 23357:
						case 23358:
						case 23359:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(packet.serviceId, commonVectorValue);

										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// Unlike the neighbouring services, 23353 is decoded as GambPlayerResult,
						// the same type used for GET_TAIXIU_RESULT.
						case 23353://LISTCARDS_GKEVENT	
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										GambPlayerResult gambPlayerResult = (GambPlayerResult)BmLibSerializer.Deserialize (stream, null, typeof (GambPlayerResult));
										 
										// The literal 23353 equals the case label, so the event id
										// still matches the service number.
										KEvent evt = new KEvent(23353, gambPlayerResult);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						
						// The body is a plain CommonVectorValue forwarded under 3553, with no
						// context update.
						case 3553://GET_PLAY_NOW_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3553, commonVectorValue);

										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						case 3561://HU_CHINH_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										// The event is built first so that the payload can be read
										// back through evt.dataObject below. It is dispatched only
										// after the context has been updated.
										KEvent evt = new KEvent(3561, commonVectorValue);

										// The list is replaced before it is filled, so hu entries
										// from an earlier packet never remain. Listeners handling
										// this event find the context already holding the new
										// values.
										RallatorContext.GetInstance().lstGameHasHu = new List<HuInfo>();
										 
										CommonVectorValue	proto = (CommonVectorValue)evt.dataObject;
																		
										List<string> lstStringValue = proto.lstStringValue;
																		
										List<long> lstIntValue = proto.lstIntValue;
										
										// Strings and integers are paired by index: each string is
										// a gamecode and the integer at the same index is its
										// money. Example: strings [g1, g2] with ints [100, 200,
										// 30] make two HuInfo entries, g1 with 100 and g2 with
										// 200.
										for (int i = 0; i < lstStringValue.Count; i++)
										{
												HuInfo huInfo = new HuInfo();
												huInfo.gamecode = lstStringValue[i];
												huInfo.money = lstIntValue[i];
												RallatorContext.GetInstance().lstGameHasHu.Add(huInfo);
										}
										// An integer beyond the paired ones is read as
										// taixiuTimeRemaininng. In the example above that gives
										// 30. When the counts are equal, the field is set to -1
										// instead.
										if (lstIntValue.Count > lstStringValue.Count)
										{
												// Only the first extra integer is read. Any further
												// integers are ignored.
												RallatorContext.GetInstance().taixiuTimeRemaininng = lstIntValue[lstStringValue.Count];
										}
										else
										{
												RallatorContext.GetInstance().taixiuTimeRemaininng = -1;
										}
										// Dispatch comes last, so handlers see both the rebuilt
										// list and the updated remaining time.
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						
						// The body is decoded as CommonVectorValue and forwarded under 3562 with
						// no context update.
						case 3562: //KET_QUA_TREO_THUONG_GKEVENT//Rieng voi chu treo
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3562, commonVectorValue);
						
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;  

						// The body is decoded as CommonVectorValue and forwarded under 3560
						// unchanged.
						case 3560: //CLICK_NHANHOP_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3560, commonVectorValue);
						
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;  
      
						// The body is forwarded as CommonVectorValue under 3022. Its related
						// services 3021 and 3024 below use CommonString instead.
						case 3022://GET_APP_EVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();

										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3022, commonVectorValue);
						
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// These three services each carry a single CommonString, not a vector, and
						// keep their own service number as the event id.
						case 334://event_link
						case 3021://GET_EVENT_LINK
						case 3024://GET_APP_EVENT_DETAIL

						{
							
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonString commonString = (CommonString)BmLibSerializer.Deserialize (stream, null, typeof (CommonString));
										 
										KEvent evt = new KEvent(packet.serviceId, commonString);

										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						
						}
						break;
						case 3524: //GET_GAME_FAVOR_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3524, commonVectorValue);
						
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;

						// 3551 and 3552 have separate cases, but each only decodes a
						// CommonVectorValue and forwards it under its own number.
						case 3551://GET_INFO_VQMM_GKEVENT01
						
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3551, commonVectorValue);
						
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
								
								
						}
						break;
						case 3552://GET_INFO_VQMM_GKEVENT02
						{
									using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3552, commonVectorValue);
						
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// Both mail count services share this case and dispatch under whichever
						// number arrived.
						case 319://GET_MAIL_COUNT
						case 326://GET_COUNT_MAIL_MSG
						{
						
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(packet.serviceId, commonVectorValue);
						
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
	 
						// The body is forwarded as CommonVectorValue under 320. Nothing in the
						// context is updated.
						case 320://GET_COUNT_MAIL_MSG_DETAIL
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(320, commonVectorValue);
						
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}
						}
						break;

						// The body is not decoded for 249. The event carries only its id, and the
						// stream is disposed unread.
						case 249:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
										KEvent evt = new KEvent(249);

										RallatorContext.GetInstance().ProcessKEvent(evt);
								}
						}
						break;

						// The result body is decoded as GambPlayerResult, not as a vector.
						case GET_TAIXIU_RESULT:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										GambPlayerResult gambPlayerResult = (GambPlayerResult)BmLibSerializer.Deserialize (stream, null, typeof (GambPlayerResult));
										 
										KEvent evt = new KEvent(GET_TAIXIU_RESULT, gambPlayerResult);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;

						// This and the following TAIXIU cases are all decoded as CommonVectorValue
						// and dispatched under their constant's value.
						case TAIXIU_DAT_CUA:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(TAIXIU_DAT_CUA, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;

						case TAIXIU_ALL_LEAVE:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(TAIXIU_ALL_LEAVE, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;

						case TAIXIU_ALL_JOIN:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(TAIXIU_ALL_JOIN, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;

						case TAIXIU_HISTORY_DETAIL:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(TAIXIU_HISTORY_DETAIL, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;

						case GET_PERSION_HISTORY_TAIXIUALL:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(GET_PERSION_HISTORY_TAIXIUALL, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
			 
						// The state body is forwarded as CommonVectorValue under TAIXIU_GETSTATE.
						// Any time remaining taken from service 3561 is stored separately in the
						// context.
						case TAIXIU_GETSTATE://GET_EVENT_TAIXIU - TÀI XỈU
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(TAIXIU_GETSTATE, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						//Lịch sử chiến dịch so 1
						case 325://GET_HISTORY_CHIENDICH_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(325, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;

						// The body is ignored. Each packet of this service adds one to
						// totalTransfer before the event is dispatched, and the running total is
						// logged. Nothing in this class resets the counter.
						case 23804://GET_ALL_NOTIFY_INGAME
						{
							RallatorContext.GetInstance().totalTransfer += 1; 
							KEvent evt = new KEvent(23804);
							RallatorContext.GetInstance().ProcessKEvent(evt);
							Debug.Log("GET_ALL_NOTIFY_INGAME " + RallatorContext.GetInstance().totalTransfer);
						}
						break;


						// 3516 dispatches an id-only event, and the body is not read.
						case 3516://GET_DAILY_QUEST_LIST_GKEVENT
						{
							KEvent evt = new KEvent(3516);
							
							RallatorContext.GetInstance().ProcessKEvent(evt);	
						}
						break;
						// 3520 carries a LstCommonVectorValue, which is forwarded whole.
						case 3520://NEW_PHOM_GKEVENT

						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										LstCommonVectorValue listCommonVectorValue = (LstCommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (LstCommonVectorValue));
										 
										KEvent evt = new KEvent(3520, listCommonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// 3519 carries a ListUserResponse. Listeners cast the payload to that
						// type.
						case 3519://LIST_USER_NOHU_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										ListUserResponse listUserResponse = (ListUserResponse)BmLibSerializer.Deserialize (stream, null, typeof (ListUserResponse));
										 
										KEvent evt = new KEvent(3519, listUserResponse);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;						
                    // The body is forwarded as CommonVectorValue under 3510. The same type is also
                    // mapped for 3510 in GetTypeOfProtoFromServiceId.
                    case 3510://None New Music
                        {
                                using (MemoryStream stream = new MemoryStream(packet.body))
                                {


                                    BmLibSerializer BmLibSerializer = new BmLibSerializer();

                                    CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize(stream, null, typeof(CommonVectorValue));

                                    KEvent evt = new KEvent(3510, commonVectorValue);

                                    RallatorContext.GetInstance().ProcessKEvent(evt);

                                }	 
                                
                        } break;
						// 3517 carries a ListMessageResponse, not a vector.
						case 3517://GET_DATA_TABLE_CHAT_GKEVENT

						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										ListMessageResponse listMessageResponse = (ListMessageResponse)BmLibSerializer.Deserialize (stream, null, typeof (ListMessageResponse));
										 
										KEvent evt = new KEvent(3517, listMessageResponse);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						
						}
						break;
						// These quest, campaign, feedback and VIP services each decode a
						// CommonVectorValue and forward it under their own number.
						case 3550://GET_INFO_VQMM_QUEST_GKEVENT
						
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3550, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
								
						}
						break;
						case 3507://GET_INFO_CHIEN_DICH_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3507, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}
						}
						break;
						case 3523://SEND_FEEDBACK_USER_RESULT_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3523, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}
						}
						break;

						case 3541://VIP_CHI_TIET_INFOR_GKEVENT VIP chi tiết
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3541, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}
						}
						break;

						case 3542://VIP_DOI_MOC_THANG_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3542, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}
						}
						break;
						// The config vectors are written into the context before dispatch, so
						// handlers can read lstMoreConfig and lstStringMoreConfig immediately.
						case 20006:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										
										// The lists are cleared in place rather than replaced. Any
										// code still holding a reference to these list objects
										// sees the new contents.
										RallatorContext.GetInstance().lstMoreConfig.Clear();

										RallatorContext.GetInstance().lstStringMoreConfig.Clear();
										
										// Integer values go to lstMoreConfig and string values to
										// lstStringMoreConfig, each in the order received.
										RallatorContext.GetInstance().lstMoreConfig.AddRange(commonVectorValue.lstIntValue);
										
										RallatorContext.GetInstance().lstStringMoreConfig.AddRange(commonVectorValue.lstStringValue);
										
										KEvent evt = new KEvent(20006, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// Fish
						case 64001://FISH_SYSTEM_TIMING_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(64001, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}
						}
						break;

						case 3521://QUEST_EVENT
						{
								// The log line fires before decoding, so it appears even when the
								// body later fails to decode.
								Debug.Log("ProcessPacket GET_EVENT");
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3521, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}
						}
						break;

						// 3522 is decoded as GameTopUser, the same type mapped for service 45.
						case 3522://QUEST_RESPONSE
						{
								Debug.Log("ProcessPacket GET_EVENT");
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										GameTopUser gameTopUser = (GameTopUser)BmLibSerializer.Deserialize (stream, null, typeof (GameTopUser));
										 
										KEvent evt = new KEvent(3522, gameTopUser);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}				
						}
						break;

						// The log is written on arrival, and the body is then forwarded as
						// CommonVectorValue under 3512.
						case 3512://GET_QUAY
						{
								Debug.Log("ProcessPacket GET_QUAY");
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										
										KEvent evt = new KEvent(3512, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);

								}		
						}
						break;
						// The body is forwarded as CommonVectorValue under 3511.
						case 3511://GET_HISTORY_CHIENDICH_GKEVENT

						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3511, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;




						// The services in this block each decode a CommonVectorValue and dispatch
						// it under their own number, with no context update.
						case 197://KEVENT_BINH_GET_EVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(197, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;

						case 199://KEVENT_BINH_VAO_PHONG,
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(199, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						// Because 209 has its own case here, it dispatches under 209 rather than
						// going through the default path's id mapping.
						case 209://KEVENT_BINH_LEAVE
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(209, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						case 201://KEVENT_BINH_BO_TRAN
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(201, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						case 202://KEVENT_BINH_PRE_SHOW_CARD
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(202, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;
						case 198://KEVENT_BINH_REFRESH_ROOM
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(198, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}	
						}
						break;

						// The body is forwarded as CommonVectorValue under 3605 without
						// translation.
						case 3605:// GET_PATH_UPDATE_GKEVENT
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));
										 
										KEvent evt = new KEvent(3605, commonVectorValue);
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
					
								}
						}
						break;

						// The server's ping is answered at once with SendPong. Nothing is decoded
						// and no event is raised.
						case 253://server_ping_to_client
						{						
								 
								RallatorContext.GetInstance().session.SendPong();
						}
						break;
     
						// The login response is handled entirely here. No KEvent is dispatched,
						// unlike service 1, which forwards its response as an event.
						case 3007://new Login							
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										LoginResponse loginResponse = (LoginResponse)BmLibSerializer.Deserialize (stream, null, typeof (LoginResponse));
										Debug.Log("SERVICE_GET_RESUME_INFO =" + loginResponse);
										// The sale flag and payment settings are written before
										// the seed check, so they are updated on both branches.
										RallatorContext.GetInstance().isKoinOnSale = loginResponse.hasKM;
										RallatorContext.GetInstance().paymentSetting = loginResponse.payment;
										// With genSeed set, only the seed code is stored and sent
										// back through TransmitAuth. The user fields in mInfo are
										// left as they were.
										if (loginResponse.genSeed)
										{
												RallatorContext.GetInstance().seedCode = loginResponse.seedCode;
												Debug.Log("-------- Login with seed code");
												RallatorContext.GetInstance().session.TransmitAuth(loginResponse.seedCode);
										}
										else
										if (loginResponse != null)
										{
												// The disabled-game list is replaced only when the
												// response carries one. Otherwise the previous list
												// stays.
												if (loginResponse.lstDisableGame != null)
												{
														RallatorContext.GetInstance().lstDisableGame = loginResponse.lstDisableGame;
												}
					
												// Each user field is copied into mInfo one by one,
												// and the whole User object is also kept, so both
												// views hold the same values.
												User user = loginResponse.user;
					
												RallatorContext.GetInstance().mInfo.user = user;
					
												RallatorContext.GetInstance().mInfo.username = user.username;
												RallatorContext.GetInstance().mInfo.balance = user.balance;
												RallatorContext.GetInstance().mInfo.balanceVip = user.balancevip;
												RallatorContext.GetInstance().mInfo.gender = user.gender;
												RallatorContext.GetInstance().mInfo.imageAvatarName = user.imgAvatar;
												// The cached avatar is cleared each time the user
												// data is replaced.
												RallatorContext.GetInstance().mAvatar = null;
												RallatorContext.GetInstance().mInfo.screenname = user.screenName;
												RallatorContext.GetInstance().mInfo.userSessionId = user.session;
												RallatorContext.GetInstance().mInfo.vipLevel = user.god;
												RallatorContext.GetInstance().mInfo.level = user.level;
												RallatorContext.GetInstance().mInfo.experience = user.experience;

												RallatorContext.GetInstance().isKoinOnSale = loginResponse.hasKM;

												RallatorContext.GetInstance().paymentSetting = loginResponse.payment;

												// lstMoreConfig is replaced with an empty list,
												// discarding values set by service 20006. That
												// service's Clear-and-AddRange then fills the new
												// list.
												RallatorContext.GetInstance().lstMoreConfig = new  List<long>();

												RallatorContext.GetInstance().mInfo.unreadMsg = loginResponse.unreadMsg;	

										}
								}	
						}
						break;
						// 3006 only logs. The strings at indices 1 and 2 are read and index 0 is
						// not. Fewer than three strings throws, which disconnects through the
						// handler.
						case 3006://SERVICE_SALE_KOIN_NOTIFY
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));

										List<string> lstString = commonVectorValue.lstStringValue;

										string timeCounter = lstString[1];

										string marquee = lstString[2];

										Debug.Log("KM -- " + timeCounter + "  " + marquee);
								}
						}
						break;
						// Login by user name. With genSeed set, the seed is stored and sent back
						// through TransmitAuth without logging. Otherwise the whole LoginResponse
						// is dispatched under event id 2, and the user fields are not copied into
						// mInfo here.
						case 1://login by user name service id
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										LoginResponse loginResponse = (LoginResponse) BmLibSerializer.Deserialize (stream, null, typeof (LoginResponse));
										if (loginResponse.genSeed)
										{
												RallatorContext.GetInstance().seedCode = loginResponse.seedCode;
												RallatorContext.GetInstance().session.TransmitAuth(loginResponse.seedCode);
										}
										else
										{
												// As with 3007, a missing disabled-game list leaves
												// the previous one in place.
												if (loginResponse.lstDisableGame != null)
												{
														RallatorContext.GetInstance().lstDisableGame = loginResponse.lstDisableGame;
												}
						
												KEvent evt = new KEvent(2, loginResponse);
						
						
												RallatorContext.GetInstance().ProcessKEvent(evt);
										}
								}
						}
						break;
					 
						// Reads the blind configuration into StaticData and the context. No event
						// is dispatched.
						case 152://SERVICE_GET_CONFIG_TABLE
								{

								using(MemoryStream stream = new MemoryStream(packet.body))
								{
								
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										LstCommonVectorValue lstCommonVector=(LstCommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (LstCommonVectorValue));

										// Index 1 is read first and holds the VIP blinds, stored
										// as they are. With fewer than two vectors this throws and
										// the session is disconnected.
										List<long> temp2=lstCommonVector.lstCommonVector[1].lstIntValue;

										StaticData.lstblindvip = temp2;
										
										// Index 0 is kept as-is in StaticData.lstblind and is also
										// parsed into ranges below. It is a flat list of groups,
										// each closed by a -1 marker.
										List<long> temp=lstCommonVector.lstCommonVector[0].lstIntValue;
										
										StaticData.lstblind = temp;
										
										List<BlindRange> lst=new List<BlindRange>();
										
										List<long> lst1=new List<long>();
										
										for(int i=0;i<temp.Count;i++)
										{
												long value=temp[i];
	
												// Example: [100, 500, 10, 20, -1, 500, 1000, 50, -1]
												// gives two ranges, min 100 max 500 with fixed
												// values [10, 20], then min 500 max 1000 with [50].
												// A -1 that arrives while fewer than three values
												// are collected is kept as an ordinary value.
												if(lst1.Count >= 3 && value==-1)
												{
														BlindRange blindRange =new BlindRange();
														
														blindRange.minBalance = lst1[0];
														
														blindRange.maxBalance = lst1[1];
														
														// After the first two values are removed as min and
														// max, at least one value remains as a fixed value,
														// because at least three were required.
														lst1.RemoveRange(0, 2);
														
														blindRange.lstFixedValue.AddRange(lst1);
														
														lst.Add(blindRange);
														
														// A fresh list starts the next group. Values after
														// the last -1 never form a range and are dropped.
														lst1=new List<long>();
												}
												else
												{
														lst1.Add(value);
												}
												
										}
										
										// The range list is assigned only after parsing completes,
										// so an exception during the loop leaves the previous
										// ranges in the context.
										RallatorContext.GetInstance().mLstBlindRange = lst;
										
								}

						}

						break;
						// The body is decoded as a single vector and handed to ParsePriceLegend,
						// which replaces the card legend. No event is dispatched.
						case 20005:
						{
								using(MemoryStream stream = new MemoryStream(packet.body))
								{
				
										BmLibSerializer BmLibSerializer = new BmLibSerializer();
				
										CommonVectorValue commonVectorValue = (CommonVectorValue)BmLibSerializer.Deserialize (stream, null, typeof (CommonVectorValue));

                                        ParsePriceLegend(commonVectorValue);
					
								}
						}
						break;
						// Takes the same path as the default case, but the event is also kept in
						// StaticData.kEventTimePlay.
						case 91://SEVER_INSTALL_INFO_GKEVENT
						{

								int eventId = packet.serviceId;

								KEvent evt = GetKEventFromData (eventId, packet.body);

								if(evt!=null)
								{
										
										RallatorContext.GetInstance().ProcessKEvent(evt);
								}

								// The event is stored whether or not it was dispatched.
								StaticData.kEventTimePlay = evt;
						}
						break;
						// Unlisted services are translated: the event id comes from the mapping
						// and may be -1, and the payload type may be null, in which case the body
						// is ignored.
						default:
						{
								int eventId = packet.serviceId;

								KEvent evt = GetKEventFromData (eventId, packet.body);

								if(evt!=null)
								{
	
										RallatorContext.GetInstance().ProcessKEvent(evt);	

								}
								else
								{
										Debug.Log("----------- Not parse service package:  " + packet.serviceId);
								}
						}
						break;

				}
				}
				catch (Exception e)
				{
						// The message and stack trace are logged before the socket is closed, so
						// the cause is recorded even though the session ends.
						Debug.Log("------ Error process packet: " + e.Message + "\\n" + e.StackTrace);
						// Any failure ends the connection, not just the current packet. A single
						// malformed body disconnects the client.
						RallatorContext.GetInstance().session.DisconnectSocket();
				}
				#endregion

 
		}
 



		/// <summary>
		/// Translates a service number into the event id listeners subscribe to. Most entries
		/// return an EVENT_ID member, a few return plain numbers, and an unknown service is logged
		/// and yields -1. Only the default path and service 91 of ProcessPacket reach this method,
		/// through GetKEventFromData.
		/// </summary>
		int GetEventIdFromServiceId(int serviceId)
		{
				#region
				switch(serviceId)
				{
						case 3605://GET_PATH_UPDATE_GKEVENT
						{
								return (int) EVENT_ID.GET_PATH_UPDATE_GKEVENT;
						}
						case 3510://NEW_MUSIC_GKEVENT
						{
								return (int) EVENT_ID.NEW_MUSIC_GKEVENT;
						}
						case 63999://FISH_SYSTEM_TIMING_GKEVENT
						{
								return (int) EVENT_ID.FISH_SYSTEM_TIMING_GKEVENT;
						}
						case 63995://FISH_REG_BOARD_RESULT_GKEVENT
						{
								return (int) EVENT_ID.FISH_REG_BOARD_RESULT_GKEVENT;
						}
						case 63994://REG_BOARD_GKEVENT
						{
								return (int) EVENT_ID.REG_BOARD_GKEVENT;
						}
						case 30://NOTIFY_REGISTER_RECEIVE_GIFT_GKEVENT
						{
								return (int) EVENT_ID.NOTIFY_REGISTER_RECEIVE_GIFT_GKEVENT;
						}
						case 12://SERVICE_CHAT_RESPONSE_GKEVENT
						{
								return (int) EVENT_ID.SERVICE_CHAT_RESPONSE_GKEVENT;
						}
						case 10://LOGIN_BY_USER_ID_GKEVENT
						{
								return (int) EVENT_ID.LOGIN_BY_USER_ID_GKEVENT;
						}
						case 45://GET_USER_INFO_GKEVENT
						{
								return (int) EVENT_ID.GET_USER_INFO_GKEVENT;
						}
						case 51://JOIN_TABLE_GKEVENT
						{
								return (int) EVENT_ID.JOIN_TABLE_GKEVENT;			
						}
						case 62://PAUSE_BETTING_GKEVENT
						{
								return (int) EVENT_ID.PAUSE_BETTING_GKEVENT;
						}
						case 64000://FISH_PLAYER_INTERACT_GKEVENT
						{
								return (int) EVENT_ID.FISH_PLAYER_INTERACT_GKEVENT;
						}
						case 150://SERVICE_GET_RESUME_INFO
						{
								return (int) EVENT_ID.SERVICE_GET_RESUME_INFO;
						}
						
						
						case 354://SERVICE_GET_LIST_TABLE_GAMSLOT
						{
								return (int) EVENT_ID.SERVICE_GET_LIST_TABLE_GAMSLOT;
						}
						
						
						case 8://UPDATE_USER_INFO_GKEVENT
						{
								return (int) EVENT_ID.UPDATE_USER_INFO_GKEVENT;
						}
						
						case 222://NOT_ENOUGH_MONEY_GAMBLE__SLOT
						{
								return (int) EVENT_ID.NOT_ENOUGH_MONEY_GAMBLE__SLOT;
						}
						case 25://BKP_CARDS_LIST_GKEVENT
						{
								return (int) EVENT_ID.BKP_CARDS_LIST_GKEVENT;
						}
						case 3500://HE-BIRTHDAY09
						{
								return (int) EVENT_ID.HE_BIRTHDAY09;
						}
						case 41://CARD_ACTION_NOTIFY_GKEVENT
						{
								return (int) EVENT_ID.CARD_ACTION_NOTIFY_GKEVENT;
						}
						case 11://LOGOUT_FORCE_BY_ANOTHER_LOGIN_GKEVENT
						{
								return (int) EVENT_ID.LOGOUT_FORCE_BY_ANOTHER_LOGIN_GKEVENT;
						}
						case 7://UPDATE_SESSION_INFO_GKEVENT
						{
								return (int) EVENT_ID.UPDATE_SESSION_INFO_GKEVENT;
						}
						
						
						case 52://ASK_SPECTATING_PLAYER_GKEVENT
						{
								return (int) EVENT_ID.ASK_SPECTATING_PLAYER_GKEVENT;
						}
						case 74://ADD_TIME_NOTIFY_GKEVENT
						{
								return (int) EVENT_ID.ADD_TIME_NOTIFY_GKEVENT;
						}
						case 73://BET_NOTIFY_GKEVENT
						{
								return (int) EVENT_ID.BET_NOTIFY_GKEVENT;
						}
						case 53://NOTYFY_JOIN_TABLE_GKEVENT
						{
								return (int) EVENT_ID.NOTYFY_JOIN_TABLE_GKEVENT;
						}
						case 70://LEAVE_TABLE_NOTIFY_GKEVENT
						{
								return (int) EVENT_ID.LEAVE_TABLE_NOTIFY_GKEVENT;
						}
						case 54://ASK_REQUEST_PLAYING_GKEVENT
						{
								return (int) EVENT_ID.ASK_REQUEST_PLAYING_GKEVENT;
						}
						// These entries return plain numbers rather than EVENT_ID members.
						// Listeners must compare against those exact values.
						case 50:
						{
								return 16;
						}
						case 72:
						{
								return 17;
						}
						case 57:
						{
								return 18;
						}
						
						
						case 56://REQUEST_PLAYING_RESPONSE_GKEVENT
						{
								return (int) EVENT_ID.REQUEST_PLAYING_RESPONSE_GKEVENT;
						}
						case 55://REQUEST_VIEW_GKEVENT
						{
								return (int) EVENT_ID.REQUEST_VIEW_GKEVENT;
						}
						case 58://PHOM_SEND_CARD_NOTIFY_GKEVENT
						{
								return (int) EVENT_ID.PHOM_SEND_CARD_NOTIFY_GKEVENT;
						}
						case 64://NOTIFY_TIME_TO_SEND_CARD_GKEVENT
						{
								return (int) EVENT_ID.NOTIFY_TIME_TO_SEND_CARD_GKEVENT;
						}
						case 61://PHOM_SEND_CARD_GKEVENT
						{
								return (int) EVENT_ID.PHOM_SEND_CARD_GKEVENT;
						}
						case 59://NOTIFY_DISCARD_CARD_GKEVENT
						{
								return (int) EVENT_ID.NOTIFY_DISCARD_CARD_GKEVENT;
						}
						case 76://TIME_TO_START_NOTIFY_GKEVENT
						{
								return (int) EVENT_ID.TIME_TO_START_NOTIFY_GKEVENT;
						}
						case 78://DEMO_PHOM_ACTION_GKEVENT
						{
								return (int) EVENT_ID.DEMO_PHOM_ACTION_GKEVENT;
						}
						case 91://SEVER_INSTALL_INFO_GKEVENT
						{
								return (int) EVENT_ID.SEVER_INSTALL_INFO_GKEVENT;
						}
						case 96://UPDATE_IAP_VIP_GKEVENT
						{
								return (int) EVENT_ID.UPDATE_IAP_VIP_GKEVENT;
						}
						case 98://GET_LIST_TABLE_GAMBLE
						{
								return (int) EVENT_ID.GET_LIST_TABLE_GAMBLE;
						}
						case 99://GET_INFO_TABLE_GAMBLE
						{
								return (int) EVENT_ID.GET_INFO_TABLE_GAMBLE;
						}
						case 97://CREATE_TABLE_GAMBLE
						{
								return (int) EVENT_ID.CREATE_TABLE_GAMBLE;
						}
						// Services 85 and 97 both map to CREATE_TABLE_GAMBLE, so listeners cannot
						// tell the two apart by event id.
						case 85://CREATE_TABLE_GAMBLE
						{
								return (int) EVENT_ID.CREATE_TABLE_GAMBLE;
						}
						case 88://UPDATE_TABLE_GAMBLE_MONEY
						{
								return (int) EVENT_ID.UPDATE_TABLE_GAMBLE_MONEY;
						}
						case 86://OUT_TABLE_GAMBLE
						{
								return (int) EVENT_ID.OUT_TABLE_GAMBLE;
						}
						case 89://OWNER_OUT_TABLE_GAMBLE
						{
								return (int) EVENT_ID.OWNER_OUT_TABLE_GAMBLE;
						}
						case 87://EVENT_UPDATE_BINH
						{
								return (int) EVENT_ID.EVENT_UPDATE_BINH;
						}
						case 501://POKER_ME_START_GAME_GKEVENT
						{
								return (int) EVENT_ID.POKER_ME_START_GAME_GKEVENT;
						}
						case 516://POKER_ME_UN_HIDE_CARD_GKEVENT
						{
								return (int) EVENT_ID.POKER_ME_UN_HIDE_CARD_GKEVENT;
						}
						case 506://POKER_NINEPOKER_AUTO_PLAY
						{
								return (int) EVENT_ID.POKER_NINEPOKER_AUTO_PLAY;
						}
						case 507://POKER_NINEPOKER_RESULT_GAME_NOTIFY_GKEVENT
						{
								return (int) EVENT_ID.POKER_NINEPOKER_RESULT_GAME_NOTIFY_GKEVENT;
						}
						case 500://POKER_NINEPOKER_START_GAME_GKEVENT
						{
								return (int) EVENT_ID.POKER_NINEPOKER_START_GAME_GKEVENT;
						}
						case 504://POKER_NINEPOKER_HOLE_CARDS_GKEVENT
						{
								return (int) EVENT_ID.POKER_NINEPOKER_HOLE_CARDS_GKEVENT;
						}
						case 508://POKER_NINEPOKER_UN_HIDE_CARDS_GKEVENT
						{
								return (int) EVENT_ID.POKER_NINEPOKER_UN_HIDE_CARDS_GKEVENT;
						}
						case 518:
						{
								return (int) EVENT_ID.CardAction;
						}
						case 510://SERVICE_CARD_ACTION
						{
								return (int) EVENT_ID.SERVICE_CARD_ACTION;
						}
						
						case 511://POKER_STOP_ACTION_ROUND_GKEVENT
						{
								return (int) EVENT_ID.POKER_STOP_ACTION_ROUND_GKEVENT;
						}
						case 512://POKER_END_GAME_GKEVENT
						{
								return (int) EVENT_ID.POKER_END_GAME_GKEVENT;
						}
						case 514://POKER_STAND_UP_NOTIFY
						{
								return (int) EVENT_ID.POKER_STAND_UP_NOTIFY;
						}
						case 513://POKER_PRIZE_POT_NOTIFY
						{
								return (int) EVENT_ID.POKER_PRIZE_POT_NOTIFY;
						}
						case 0://KEVENT_BC_BAT_DAU_XOC
						{
								return (int) EVENT_ID.KEVENT_BC_BAT_DAU_XOC;
						}
						case 33://KEVENT_BC_CHECK_MONEY
						{
								return (int) EVENT_ID.KEVENT_BC_CHECK_MONEY;
						}
						case 38://SERVICE_CHAT_SUC_KHOE_BAU_CUA
						{
								return (int) EVENT_ID.SERVICE_CHAT_SUC_KHOE_BAU_CUA;
						}
						case 36://BC_PLAYER_DAT_CUOC_GKEVENT
						{
								return (int) EVENT_ID.BC_PLAYER_DAT_CUOC_GKEVENT;
						}
						case 68://KEVENT_BC_THANH_TOAN
						{
								return (int) EVENT_ID.KEVENT_BC_THANH_TOAN;
						}
						case 22://BC_CALL_NOTIFY
						{
								return (int) EVENT_ID.BC_CALL_NOTIFY;
						}
						case 69://KEVENT_BC_UPDATE_DIEM_TAI
						{
								return (int) EVENT_ID.KEVENT_BC_UPDATE_DIEM_TAI;
						}
						case 17://UPDATE_XOC_DIA_HISTORY
						{
								return (int) EVENT_ID.UPDATE_XOC_DIA_HISTORY;
						}
						case 16://LIST_TABLE_INFO_GKEVENT
						{
								return (int) EVENT_ID.LIST_TABLE_INFO_GKEVENT;
						}
						case 15://DAT_CUOC_XOC_DIA_GKEVENT
						{
								return (int) EVENT_ID.DAT_CUOC_XOC_DIA_GKEVENT;
						}
						case 151://JOIN_ROOM_CAT_SLOT
						{
								return (int) EVENT_ID.JOIN_ROOM_CAT_SLOT;
						}
						// These entries also return literal numbers instead of enum members, and
						// they are not equal to the service numbers.
						case 20000:
						{
								return 147;
						}
						case 3004://GET_PLAYER_DETAIL_GAMBLE_RESPONSE
						{
								return 148;
						}
						case 3005://GET_PLAYER_DETAIL_GAMBLE_RESULT_RESPONSE
						{
								return 149;
						}
						case 3003://GET_ROOMBET_DETAIL_RESPONSE
						{
								return 1331;
						}
						case 332://NOTIFY_MAINTAIN
						{
								return (int) EVENT_ID.NOTIFY_MAINTAIN;
						}
						case 3507://GET_INFO_CHIEN_DICH_GKEVENT
						{
								return (int) EVENT_ID.GET_INFO_CHIEN_DICH_GKEVENT;
						}
						case 3009://LIST_SERVICE_LOGIN_GKEVENT
						{
								return (int) EVENT_ID.LIST_SERVICE_LOGIN_GKEVENT;
						}
						case 3502://CHECK_BIRTHDAY_GKEVENT
						{
								return (int) EVENT_ID.CHECK_BIRTHDAY_GKEVENT;
						}
						case 3505://GET_NEW_MESSAGE_COUNT
						{
								return (int) EVENT_ID.GET_NEW_MESSAGE_COUNT;
						}
						case 3508://PREPARE_LOGIN_GKEVENT
						{
								return (int) EVENT_ID.PREPARE_LOGIN_GKEVENT;
						}
						case 3509://LATEST_CHIEN_DICH_SO2_GKEVENT
						{
								return (int) EVENT_ID.LATEST_CHIEN_DICH_SO2_GKEVENT;
						}
						case 29:
						{
								return 352;
						}
						case 200://KEVENT_BAU_CUA
						{
								return (int) EVENT_ID.KEVENT_BAU_CUA;
						}
						case 205://KEVENT_BAU_CUA_PLAYER_DAT_CUOC_RESPONSE
						{
								return (int) EVENT_ID.KEVENT_BAU_CUA_PLAYER_DAT_CUOC_RESPONSE;
						}
						case 206://KEVENT_BAU_CUA_PLAYER_DAT_CUOC
						{
								return (int) EVENT_ID.KEVENT_BAU_CUA_PLAYER_DAT_CUOC;
						}
						case 208://KEVENT_BAU_CUA_UPDATE_LIST_KET_QUA
						{
								return (int) EVENT_ID.KEVENT_BAU_CUA_UPDATE_LIST_KET_QUA;
						}
						case 209://KEVENT_BC_PLAYER_LIST
						{
								return (int) EVENT_ID.KEVENT_BC_PLAYER_LIST;
						}
						// -1 marks an unmapped service. GetKEventFromData still builds an event
						// with this id, and ProcessPacket dispatches it.
						default:
						{
								Debug.Log("============== Un mapping event of service id:" + serviceId);
								return -1;
						}
				}
				#endregion
		}

		/// <summary>
		/// Chooses the message type used to decode a default-path body. A null result makes
		/// GetKEventFromData skip decoding and send an event without a payload.
		/// </summary>
		Type GetTypeOfProtoFromServiceId(int serviceId)
		{
				#region
				Type type = null;
				switch(serviceId)
				{	
						case 3510://NEW_MUSIC_GKEVENT
						{
								type = typeof(CommonVectorValue);
						}
						break;
						case 45://GET_USER_INFO_GKEVENT
						{
								type = typeof(GameTopUser);
						}
						break;
						case 150://SERVICE_GET_RESUME_INFO
						{
								type = typeof(InitInfoResponse);
						}
						break;
				
						// Both login services decode to LoginResponse.
						case 1://login by user name service id
						case 90://login by user id service id
						{
								type = typeof(LoginResponse);
						}
						break;
				 
						case 5://SERVICE_GET_LIST_TABLE_GAMBLE
						case 354://SERVICE_GET_LIST_TABLE_GAMSLOT
						{
								type = typeof(ListGambTableResponse);
						}
						break;
						
						// Service 4 yields null without the log written by the default branch, so
						// its body is ignored quietly.
						case 4://JOIN_ROOM_GAMBLE
						{
						}
						break;
						case 51://JOIN_TABLE_GKEVENT
						{
								type = typeof(JoinTableResponse);
						}
						break;
				 
						case 62://PAUSE_BETTING_GKEVENT
						{
								type = typeof(GambResultResponse);
						}
						break;
				
						case 58://PHOM_SEND_CARD_NOTIFY_GKEVENT
						{
								type = typeof(PhomListBo);
						}
						break;
				
						case 61://PHOM_SEND_CARD_GKEVENT
						{
								type = typeof(PhomSendCardResponse);
						}
						break;
				
						case 10://LOGIN_BY_USER_ID_GKEVENT
						{
								type = typeof(User);
						}
						break;
					 
						case 30://NOTIFY_REGISTER_RECEIVE_GIFT_GKEVENT
						{
								type = typeof(ListUserResponse);
						}break;
						case 12://SERVICE_CHAT_RESPONSE_GKEVENT
						{
								type = typeof(ListMessageResponse);
						}break;

						// The largest group: every listed service decodes its body as
						// CommonVectorValue. Adding a service number here is enough for the
						// default path to decode it this way.
						case 0://KEVENT_BC_BAT_DAU_XOC
						case 15://DAT_CUOC_XOC_DIA_GKEVENT
						case 16://LIST_TABLE_INFO_GKEVENT
						case 17://UPDATE_XOC_DIA_HISTORY
						case 22://BC_CALL_NOTIFY
						case 29:
						case 33://KEVENT_BC_CHECK_MONEY
						case 38://SERVICE_CHAT_SUC_KHOE_BAU_CUA
						case 41://CARD_ACTION_NOTIFY_GKEVENT
						case 50:
						case 52://ASK_SPECTATING_PLAYER_GKEVENT
						case 53://NOTYFY_JOIN_TABLE_GKEVENT
						case 54://ASK_REQUEST_PLAYING_GKEVENT
						case 55://REQUEST_VIEW_GKEVENT
						case 56://REQUEST_PLAYING_RESPONSE_GKEVENT
						case 57:
						case 69://KEVENT_BC_UPDATE_DIEM_TAI
						case 70://LEAVE_TABLE_NOTIFY_GKEVENT
						case 72:
						case 76://TIME_TO_START_NOTIFY_GKEVENT
						case 78://DEMO_PHOM_ACTION_GKEVENT
						case 85://CREATE_TABLE_GAMBLE
						case 86://OUT_TABLE_GAMBLE
						case 87://EVENT_UPDATE_BINH
						case 88://UPDATE_TABLE_GAMBLE_MONEY
						case 89://OWNER_OUT_TABLE_GAMBLE
						case 91://SEVER_INSTALL_INFO_GKEVENT
						case 96:
						case 97://CREATE_TABLE_GAMBLE
						case 98://GET_LIST_TABLE_GAMBLE
						case 99://GET_INFO_TABLE_GAMBLE
						case 501://POKER_ME_START_GAME_GKEVENT
						case 506://POKER_NINEPOKER_AUTO_PLAY
						case 507://POKER_NINEPOKER_RESULT_GAME_NOTIFY_GKEVENT
						case 508://POKER_NINEPOKER_UN_HIDE_CARDS_GKEVENT
						case 510://SERVICE_CARD_ACTION
						case 511://POKER_STOP_ACTION_ROUND_GKEVENT
						case 516://POKER_ME_UN_HIDE_CARD_GKEVENT
						case 518:
						case 3500://HE-BIRTHDAY09
						case 3505://GET_NEW_MESSAGE_COUNT
						case 3507://GET_INFO_CHIEN_DICH_GKEVENT
						case 3508://PREPARE_LOGIN_GKEVENT
						case 3509://LATEST_CHIEN_DICH_SO2_GKEVENT
						case 200://KEVENT_BAU_CUA
						case 205://KEVENT_BAU_CUA_PLAYER_DAT_CUOC_RESPONSE
						case 206://KEVENT_BAU_CUA_PLAYER_DAT_CUOC
						case 208://KEVENT_BAU_CUA_UPDATE_LIST_KET_QUA
						case 209://KEVENT_BC_PLAYER_LIST
						case 3009://LIST_SERVICE_LOGIN_GKEVENT
						case 63999://FISH_SYSTEM_TIMING_GKEVENT
						case 152://SERVICE_GET_CONFIG_TABLE
						case 222://NOT_ENOUGH_MONEY_GAMBLE__SLOT
						case 3605://GET_PATH_UPDATE_GKEVENT
						{
								type = typeof(CommonVectorValue);
						}
						break;

						// These services carry a single CommonString.
						case 7://UPDATE_SESSION_INFO_GKEVENT
						case 8://UPDATE_USER_INFO_GKEVENT
						case 11:
						case 73://BET_NOTIFY_GKEVENT
						case 74://ADD_TIME_NOTIFY_GKEVENT
						case 3003://GET_ROOMBET_DETAIL_RESPONSE
						case 63994://REG_BOARD_GKEVENT
						case 63995://FISH_REG_BOARD_RESULT_GKEVENT
						case 64000://FISH_PLAYER_INTERACT_GKEVENT
						case 151://JOIN_ROOM_CAT_SLOT
						case 332://NOTIFY_MAINTAIN
						{
								type = typeof(CommonString);
						}
						break;

						// These services carry a single CommonInt.
						case 36://BC_PLAYER_DAT_CUOC_GKEVENT
						case 68://KEVENT_BC_THANH_TOAN
						case 3502://CHECK_BIRTHDAY_GKEVENT
						case 3004://GET_PLAYER_DETAIL_GAMBLE_RESPONSE
						case 3005://GET_PLAYER_DETAIL_GAMBLE_RESULT_RESPONSE
						{
								type = typeof(CommonInt);
						}
						break;
				
						// Service 25 has its own case but gets the same CommonVectorValue type as
						// the large group.
						case 25://BKP_CARDS_LIST_GKEVENT
						{
								type = typeof(CommonVectorValue);
						}
						break;
				
						// Service 500 decodes as GambPlayer, 504 as DealHoleCards, 512 as
						// CommonPokerProto and 513 as ListSmallPotProto.
						case 500://POKER_NINEPOKER_START_GAME_GKEVENT
						{
								type = typeof(GambPlayer);
				
						}
						break;

						case 504://POKER_NINEPOKER_HOLE_CARDS_GKEVENT
						{
								type = typeof(DealHoleCards);
						}
						break;
				
						case 512://POKER_END_GAME_GKEVENT
						{
								type = typeof(CommonPokerProto);
						}
						break;
				
						case 513://POKER_PRIZE_POT_NOTIFY
						{
								type = typeof(ListSmallPotProto);
				
						}
						break;
						// An unknown service is logged and the type stays null, so its body is not
						// decoded.
						default:
						{

								Debug.Log("============== Unparsing proto - service id:" + serviceId);
						}
						break;
				}
				
				// A single return at the end means every branch that sets no type returns null.
				return type;
				#endregion
		}
}
