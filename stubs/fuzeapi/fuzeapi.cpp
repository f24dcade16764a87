// Stand-in for the console's native battle library libfuzeapi, not the library: the exports that
// src/ calls, over an in-memory battle service for the local user (rooms, groups, room data,
// invitations, friends). Replies are queued as callback records and delivered by
// FuzeAPI_RunCallbacks to the registered receivers. The local user and the friends are set through
// the two FuzeStandIn_ exports, which only tests call; there is none by default.
#include <algorithm>
#include <cstdint>
#include <cstdlib>
#include <cstring>
#include <map>
#include <string>
#include <vector>

typedef int64_t i64;
typedef int32_t BOOL32; // a bool that the C# side marshals without MarshalAs

#define EXPORT extern "C" __attribute__((visibility("default")))

// Return codes: 0 is OK, others are errors.
enum
{
    OK = 0,
    ERR_UNKNOWN_ROOM,
    ERR_NOT_MEMBER,
    ERR_ROOM_FULL,
    ERR_NOT_JOINABLE,
    ERR_PLAYING,
    ERR_NOT_OWNER,
    ERR_BAD_ARGUMENT,
    ERR_NO_INVITATION,
    ERR_UNKNOWN_KEY,
    ERR_UNKNOWN_GROUP
};

// The records, laid out as NetworkData.cs declares them.
struct User_Login_t { int rpyCode; i64 userId; };
struct UserStateChange_t { i64 userId; short flag; };
struct RoomList_t { int rpyCode; uint32_t roomsMatching; };
struct RoomCreated_t { int rpyCode; i64 roomId; int roomType; };
struct RoomEnter_t { int rpyCode; i64 roomId; char roomName[32]; int roomType; int maxMembers; int curMembers; i64 ownerID; BOOL32 joinable; };
struct RoomInvite_t { int rpyCode; };
struct RoomBeInvitedReply_t { i64 roomId; i64 userId; BOOL32 accept; };
struct RoomDataUpdate_t { int rpyCode; i64 roomId; };
struct RoomMemberUpdate_t { int rpyCode; i64 roomId; int memberCount; };
struct RoomPropertiesUpdate_t { int rpyCode; i64 roomId; char roomName[32]; int roomType; int maxMembers; i64 ownerID; BOOL32 joinable; };
struct RoomProperties_t { int rpyCode; i64 roomId; char roomName[32]; int roomType; int maxMembers; int curMembers; i64 ownerID; BOOL32 joinable; };
struct RoomChatMsg_t { i64 roomId; i64 userId; char userName[32]; char text[0x800]; };
struct RoomKick_t { int rpyCode; };
struct RoomSignal_t { int rpyCode; i64 userId; i64 roomId; uint32_t signal; };
struct RoomData { int type; char key[32]; char value[64]; };
struct RoomMemberInfo { i64 roomId; i64 userId; char userName[32]; char userAvatar[256 + 64]; i64 groupID; char groupName[32]; };
struct FriendGameInfo_t { i64 gameId; i64 roomId; };

enum { CB_USER_LOGIN = 1, CB_USER_STATE_CHANGE = 3, CB_ROOM_LIST = 5, CB_ROOM_CREATED = 6, CB_ROOM_ENTER = 7, CB_ROOM_INVITE = 9,
       CB_ROOM_BE_INVITED_REPLY = 11, CB_ROOM_DATA_UPDATE = 12, CB_ROOM_MEMBER_UPDATE = 13, CB_ROOM_PROPERTIES_UPDATE = 14,
       CB_ROOM_CHAT_MSG = 15, CB_ROOM_KICK = 16, CB_ROOM_SIGNAL = 18, CB_ROOM_PROPERTIES = 25 };
enum { SIGNAL_READY = 1, SIGNAL_START = 2, SIGNAL_CANCEL_READY = 3, SIGNAL_END = 4 };
enum { STATE_OFFLINE, STATE_ONLINE, STATE_INROOM, STATE_PLAYING, STATE_ROOM_READY, STATE_INGROUP };
enum { CHANGE_NICKNAME = 4, CHANGE_AVATAR = 8 };

// A receiver as the C# side lays it out: its vtable first, whose first slot takes the object and
// the record, then the callback id.
struct CallbackBase
{
    void (**vtable)(CallbackBase *self, void *param);
    int id;
};

struct Person { i64 id; std::string name, avatar; int state; };
struct Datum { std::string key, value; int type; };
struct Room
{
    i64 id;
    std::string name;
    int type, maxMembers;
    bool joinable, playing;
    i64 owner;
    std::vector<i64> members, ready;
    std::vector<Datum> data;
};
struct Group { i64 id; std::string name; int maxMembers; bool joinable; std::vector<i64> members; };
struct Filter { bool numerical; std::string key, text; int number, comparison; };
struct Pending { int id; std::vector<char> record; };

static Person self;
static std::vector<Person> friends;

static bool running;
static i64 gameId, lastId, currentRoom, currentGroup;
static std::map<int, CallbackBase *> receivers;
static std::vector<Pending> queue;
static std::map<i64, Room> rooms;
static std::map<i64, Group> groups;
static std::vector<std::pair<i64, i64>> invitations; // room, invitee
static std::vector<Filter> filters;
static int countFilter = -1, pageIndex, pageSize;
static std::vector<i64> roomList, groupList, friendList;
static std::string handedOut; // the buffer behind the last string returned; the caller does not free it

template <class T> static void Queue(int id, const T &record)
{
    const char *bytes = reinterpret_cast<const char *>(&record);
    queue.push_back({id, std::vector<char>(bytes, bytes + sizeof record)});
}

static const char *HandOut(const std::string &text)
{
    handedOut = text;
    return handedOut.c_str();
}

static void Copy(char *to, size_t size, const std::string &from)
{
    strncpy(to, from.c_str(), size - 1);
    to[size - 1] = 0;
}

static bool Has(const std::vector<i64> &ids, i64 id) { return std::find(ids.begin(), ids.end(), id) != ids.end(); }

// The id at that index of a requested list, or 0 past its ends.
static i64 At(const std::vector<i64> &ids, int index) { return index >= 0 && (size_t)index < ids.size() ? ids[index] : 0; }

static void Drop(std::vector<i64> &ids, i64 id) { ids.erase(std::remove(ids.begin(), ids.end(), id), ids.end()); }

static Room *FindRoom(i64 id)
{
    auto found = rooms.find(id);
    return found == rooms.end() ? nullptr : &found->second;
}

static const Person *FindPerson(i64 id)
{
    if (self.id != 0 && self.id == id)
        return &self;
    for (const Person &each : friends)
        if (each.id == id)
            return &each;
    return nullptr;
}

static const Group *GroupOf(i64 userId)
{
    for (auto &each : groups)
        if (Has(each.second.members, userId))
            return &each.second;
    return nullptr;
}

static int SelfState()
{
    Room *room = FindRoom(currentRoom);
    if (!running)
        return STATE_OFFLINE;
    if (room)
        return room->playing ? STATE_PLAYING : Has(room->ready, self.id) ? STATE_ROOM_READY : STATE_INROOM;
    return currentGroup ? STATE_INGROUP : STATE_ONLINE;
}

template <class T> static void Describe(const Room &room, T &record)
{
    record.roomId = room.id;
    Copy(record.roomName, sizeof record.roomName, room.name);
    record.roomType = room.type;
    record.maxMembers = room.maxMembers;
    record.ownerID = room.owner;
    record.joinable = room.joinable;
}

static const char *Text(const char *text) { return text ? text : ""; }

// ---- Stand-in only: the console's account -------------------------------------------------

EXPORT void FuzeStandIn_SetUser(i64 id, const char *name, const char *avatar)
{
    self = {id, Text(name), Text(avatar), STATE_ONLINE};
}

EXPORT void FuzeStandIn_AddFriend(i64 id, const char *name, const char *avatar, int state)
{
    for (Person &each : friends)
        if (each.id == id)
        {
            each = {id, Text(name), Text(avatar), state};
            return;
        }
    friends.push_back({id, Text(name), Text(avatar), state});
}

// ---- Battle service ---------------------------------------------------------------------

EXPORT bool FuzeAPI_BattleInit(i64 id)
{
    gameId = id;
    running = true;
    Queue(CB_USER_LOGIN, User_Login_t{OK, self.id});
    return true;
}

EXPORT bool FuzeAPI_BattleIsRunning() { return running; }

EXPORT void FuzeAPI_BattleShutdown()
{
    running = false;
    gameId = lastId = currentRoom = currentGroup = 0;
    receivers.clear();
    queue.clear();
    rooms.clear();
    groups.clear();
    invitations.clear();
    filters.clear();
    countFilter = -1;
    pageSize = 0;
    roomList.clear();
    groupList.clear();
    friendList.clear();
}

// One receiver per callback id; a new one replaces the old.
EXPORT void FuzeAPI_RegisterCallback(CallbackBase *receiver) { receivers[receiver->id] = receiver; }

// Delivers what is queued now, in order; what a handler queues waits for the next run.
EXPORT void FuzeAPI_RunCallbacks()
{
    std::vector<Pending> due;
    due.swap(queue);
    for (Pending &each : due)
    {
        auto found = receivers.find(each.id);
        if (found != receivers.end())
            found->second->vtable[0](found->second, each.record.data());
    }
}

// ---- Room list ----------------------------------------------------------------------------

static bool Compare(int order, int comparison)
{
    switch (comparison)
    {
    case -2: return order <= 0;
    case -1: return order < 0;
    case 0: return order == 0;
    case 1: return order > 0;
    case 2: return order >= 0;
    case 3: return order != 0;
    }
    return false;
}

// The room's value under the key, compared with the filter's value.
static bool Matches(const Room &room, const Filter &filter)
{
    for (const Datum &each : room.data)
        if (each.key == filter.key)
        {
            int value = atoi(each.value.c_str());
            int order = filter.numerical ? (value > filter.number) - (value < filter.number) : strcmp(each.value.c_str(), filter.text.c_str());
            return Compare(order, filter.comparison);
        }
    return false;
}

EXPORT void IFuzeMatchmaking_AddRequestRoomListStringFilter(const char *key, const char *value, int comparison)
{
    filters.push_back({false, Text(key), Text(value), 0, comparison});
}

EXPORT void IFuzeMatchmaking_AddRequestRoomListNumericalFilter(const char *key, int value, int comparison)
{
    filters.push_back({true, Text(key), "", value, comparison});
}

EXPORT void IFuzeMatchmaking_AddRequestRoomListResultCountFilter(int maxResults) { countFilter = maxResults; }

EXPORT void IFuzeMatchmaking_AddRequestRoomListResultPageFilter(int index, int size)
{
    pageIndex = index;
    pageSize = size;
}

// Applies the filters added since the last request, then the page and the count.
EXPORT int IFuzeMatchmaking_RequestRoomList()
{
    roomList.clear();
    for (auto &each : rooms)
        if (std::all_of(filters.begin(), filters.end(), [&](const Filter &filter) { return Matches(each.second, filter); }))
            roomList.push_back(each.first);
    if (pageSize > 0 && pageIndex >= 0)
    {
        size_t from = std::min(roomList.size(), (size_t)pageIndex * pageSize);
        size_t to = std::min(roomList.size(), from + pageSize);
        roomList = std::vector<i64>(roomList.begin() + from, roomList.begin() + to);
    }
    if (countFilter >= 0 && roomList.size() > (size_t)countFilter)
        roomList.resize(countFilter);
    filters.clear();
    countFilter = -1;
    pageSize = 0;
    Queue(CB_ROOM_LIST, RoomList_t{OK, (uint32_t)roomList.size()});
    return OK;
}

EXPORT i64 IFuzeMatchmaking_GetRoomIdByIndex(int index)
{
    return At(roomList, index);
}

// ---- Rooms and members --------------------------------------------------------------------

EXPORT int IFuzeMatchmaking_CreateRoom(const char *name, int type, int maxMembers, BOOL32 joinable)
{
    if (maxMembers < 1 || maxMembers > 32)
        return ERR_BAD_ARGUMENT;
    i64 id = ++lastId;
    rooms[id] = {id, *Text(name) ? name : self.name, type, maxMembers, joinable != 0, false, self.id, {self.id}, {}, {}};
    currentRoom = id;
    Queue(CB_ROOM_CREATED, RoomCreated_t{OK, id, type});
    return OK;
}

EXPORT int IFuzeMatchmaking_JoinRoom(i64 roomId)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    if (!Has(room->members, self.id))
    {
        if (room->members.size() >= (size_t)room->maxMembers)
            return ERR_ROOM_FULL;
        if (!room->joinable)
            return ERR_NOT_JOINABLE;
        if (room->playing)
            return ERR_PLAYING;
        room->members.push_back(self.id);
    }
    currentRoom = roomId;
    RoomEnter_t entered = {};
    Describe(*room, entered);
    entered.curMembers = (int)room->members.size();
    Queue(CB_ROOM_ENTER, entered);
    return OK;
}

EXPORT int IFuzeMatchmaking_LeaveRoom(i64 roomId)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    if (!Has(room->members, self.id))
        return ERR_NOT_MEMBER;
    Drop(room->members, self.id);
    Drop(room->ready, self.id);
    if (currentRoom == roomId)
        currentRoom = 0;
    if (room->members.empty())
        rooms.erase(roomId);
    else if (room->owner == self.id)
        room->owner = room->members[0];
    return OK;
}

EXPORT int IFuzeMatchmaking_InviteUserIntoRoom(i64 roomId, i64 invitee)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    if (!Has(room->members, self.id))
        return ERR_NOT_MEMBER;
    invitations.push_back({roomId, invitee});
    Queue(CB_ROOM_INVITE, RoomInvite_t{OK});
    return OK;
}

EXPORT int IFuzeMatchmaking_AcceptInvitation(i64 roomId, i64 invitee, BOOL32 accept)
{
    auto found = std::find(invitations.begin(), invitations.end(), std::make_pair(roomId, invitee));
    if (found == invitations.end())
        return ERR_NO_INVITATION;
    invitations.erase(found);
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    if (accept && !Has(room->members, invitee))
        room->members.push_back(invitee);
    Queue(CB_ROOM_BE_INVITED_REPLY, RoomBeInvitedReply_t{roomId, invitee, accept != 0});
    return OK;
}

EXPORT int IFuzeMatchmaking_KickoutUser(i64 userId, i64 roomId)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    if (room->owner != self.id)
        return ERR_NOT_OWNER;
    if (!Has(room->members, userId))
        return ERR_NOT_MEMBER;
    Drop(room->members, userId);
    Drop(room->ready, userId);
    Queue(CB_ROOM_KICK, RoomKick_t{OK});
    return OK;
}

EXPORT int IFuzeMatchmaking_RequestRoomMembers(i64 roomId)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    Queue(CB_ROOM_MEMBER_UPDATE, RoomMemberUpdate_t{OK, roomId, (int)room->members.size()});
    return OK;
}

EXPORT bool IFuzeMatchmaking_GetRoomMemberByIndex(i64 roomId, int index, RoomMemberInfo *info)
{
    Room *room = FindRoom(roomId);
    if (!room || index < 0 || (size_t)index >= room->members.size())
        return false;
    i64 userId = room->members[index];
    const Person *person = FindPerson(userId);
    const Group *group = GroupOf(userId);
    *info = {};
    info->roomId = roomId;
    info->userId = userId;
    Copy(info->userName, sizeof info->userName, person ? person->name : "");
    Copy(info->userAvatar, sizeof info->userAvatar, person ? person->avatar : "");
    info->groupID = group ? group->id : 0;
    Copy(info->groupName, sizeof info->groupName, group ? group->name : "");
    return true;
}

EXPORT i64 IFuzeMatchmaking_GetCurrentRoomID() { return currentRoom; }

EXPORT int IFuzeMatchmaking_GetRoomCurrentMember(i64 roomId)
{
    Room *room = FindRoom(roomId);
    return room ? (int)room->members.size() : 0;
}

// ---- Room data ----------------------------------------------------------------------------

static Datum *FindDatum(Room &room, const char *key)
{
    for (Datum &each : room.data)
        if (each.key == Text(key))
            return &each;
    return nullptr;
}

EXPORT int IFuzeMatchmaking_SetRoomDataByKey(i64 roomId, const char *key, const char *value, int type)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    if (!*Text(key))
        return ERR_BAD_ARGUMENT;
    Datum *datum = FindDatum(*room, key);
    if (datum)
        *datum = {key, Text(value), type};
    else
        room->data.push_back({key, Text(value), type});
    Queue(CB_ROOM_DATA_UPDATE, RoomDataUpdate_t{OK, roomId});
    return OK;
}

EXPORT const char *IFuzeMatchmaking_GetRoomDataByKey(i64 roomId, const char *key)
{
    Room *room = FindRoom(roomId);
    Datum *datum = room ? FindDatum(*room, key) : nullptr;
    return HandOut(datum ? datum->value : "");
}

EXPORT int IFuzeMatchmaking_DeleteRoomDataByKey(i64 roomId, const char *key)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    Datum *datum = FindDatum(*room, key);
    if (!datum)
        return ERR_UNKNOWN_KEY;
    room->data.erase(room->data.begin() + (datum - room->data.data()));
    Queue(CB_ROOM_DATA_UPDATE, RoomDataUpdate_t{OK, roomId});
    return OK;
}

EXPORT int IFuzeMatchmaking_GetRoomDataCount(i64 roomId)
{
    Room *room = FindRoom(roomId);
    return room ? (int)room->data.size() : 0;
}

EXPORT bool IFuzeMatchmaking_GetRoomDataByIndex(i64 roomId, int index, RoomData *data)
{
    Room *room = FindRoom(roomId);
    if (!room || index < 0 || (size_t)index >= room->data.size())
        return false;
    const Datum &datum = room->data[index];
    *data = {};
    data->type = datum.type;
    Copy(data->key, sizeof data->key, datum.key);
    Copy(data->value, sizeof data->value, datum.value);
    return true;
}

EXPORT int IFuzeMatchmaking_RequestRoomData(i64 roomId)
{
    if (!FindRoom(roomId))
        return ERR_UNKNOWN_ROOM;
    Queue(CB_ROOM_DATA_UPDATE, RoomDataUpdate_t{OK, roomId});
    return OK;
}

// ---- Room properties ----------------------------------------------------------------------

EXPORT BOOL32 IFuzeMatchmaking_SetRoomName(i64 roomId, const char *name)
{
    Room *room = FindRoom(roomId);
    if (room)
        room->name = Text(name);
    return room != nullptr;
}

EXPORT const char *IFuzeMatchmaking_GetRoomName(i64 roomId)
{
    Room *room = FindRoom(roomId);
    return HandOut(room ? room->name : "");
}

EXPORT i64 IFuzeMatchmaking_GetRoomOwner(i64 roomId)
{
    Room *room = FindRoom(roomId);
    return room ? room->owner : 0;
}

// Only the owner hands the room on, and only to a member.
EXPORT bool IFuzeMatchmaking_SetRoomOwner(i64 roomId, i64 userId)
{
    Room *room = FindRoom(roomId);
    if (!room || room->owner != self.id || !Has(room->members, userId))
        return false;
    room->owner = userId;
    return true;
}

EXPORT int IFuzeMatchmaking_GetRoomMemberLimit(i64 roomId)
{
    Room *room = FindRoom(roomId);
    return room ? room->maxMembers : 0;
}

EXPORT bool IFuzeMatchmaking_SetRoomMemberLimit(i64 roomId, int maxMembers)
{
    Room *room = FindRoom(roomId);
    if (!room || maxMembers < 1 || maxMembers > 32 || (size_t)maxMembers < room->members.size())
        return false;
    room->maxMembers = maxMembers;
    return true;
}

EXPORT int IFuzeMatchmaking_GetRoomType(i64 roomId)
{
    Room *room = FindRoom(roomId);
    return room ? room->type : 0;
}

EXPORT bool IFuzeMatchmaking_SetRoomType(i64 roomId, int type)
{
    Room *room = FindRoom(roomId);
    if (room)
        room->type = type;
    return room != nullptr;
}

EXPORT bool IFuzeMatchmaking_SetRoomJoinable(i64 roomId, bool joinable)
{
    Room *room = FindRoom(roomId);
    if (room)
        room->joinable = joinable;
    return room != nullptr;
}

EXPORT int IFuzeMatchmaking_UpdateRoomProperties(i64 roomId)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    RoomPropertiesUpdate_t update = {};
    Describe(*room, update);
    Queue(CB_ROOM_PROPERTIES_UPDATE, update);
    return OK;
}

EXPORT int IFuzeMatchmaking_RequestRoomProperties(i64 roomId)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    RoomProperties_t properties = {};
    Describe(*room, properties);
    properties.curMembers = (int)room->members.size();
    Queue(CB_ROOM_PROPERTIES, properties);
    return OK;
}

// ---- Battle in a room ---------------------------------------------------------------------

static int Signal(i64 roomId, uint32_t signal)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    if (!Has(room->members, self.id))
        return ERR_NOT_MEMBER;
    if (signal == SIGNAL_START && room->owner != self.id)
        return ERR_NOT_OWNER;
    if (signal == SIGNAL_READY && !Has(room->ready, self.id))
        room->ready.push_back(self.id);
    if (signal == SIGNAL_CANCEL_READY)
        Drop(room->ready, self.id);
    if (signal == SIGNAL_START)
        room->playing = true;
    if (signal == SIGNAL_END)
    {
        room->playing = false;
        room->ready.clear();
    }
    Queue(CB_ROOM_SIGNAL, RoomSignal_t{OK, self.id, roomId, signal});
    return OK;
}

EXPORT int IFuzeMatchmaking_Ready(i64 roomId) { return Signal(roomId, SIGNAL_READY); }

EXPORT int IFuzeMatchmaking_ReadyCancel(i64 roomId) { return Signal(roomId, SIGNAL_CANCEL_READY); }

EXPORT int IFuzeMatchmaking_Start(i64 roomId) { return Signal(roomId, SIGNAL_START); }

EXPORT int IFuzeMatchmaking_GameEnd(i64 roomId) { return Signal(roomId, SIGNAL_END); }

// Free 0, playing 1, and 100 more when the room cannot be joined.
EXPORT int IFuzeMatchmaking_GetRoomStatus(i64 roomId)
{
    Room *room = FindRoom(roomId);
    return room ? (room->playing ? 1 : 0) + (room->joinable ? 0 : 100) : 0;
}

EXPORT int IFuzeMatchmaking_SendRoomChatMsg(i64 roomId, const char *text)
{
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    if (!Has(room->members, self.id))
        return ERR_NOT_MEMBER;
    RoomChatMsg_t message = {};
    message.roomId = roomId;
    message.userId = self.id;
    Copy(message.userName, sizeof message.userName, self.name);
    Copy(message.text, sizeof message.text, Text(text));
    Queue(CB_ROOM_CHAT_MSG, message);
    return OK;
}

// ---- Groups -------------------------------------------------------------------------------

EXPORT int IFuzeMatchmaking_CreateGroup(const char *name, int maxMembers, BOOL32 joinable)
{
    if (maxMembers < 1 || maxMembers > 32)
        return ERR_BAD_ARGUMENT;
    i64 id = ++lastId;
    groups[id] = {id, Text(name), maxMembers, joinable != 0, {self.id}};
    currentGroup = id;
    Queue(CB_ROOM_CREATED, RoomCreated_t{OK, id, 0});
    return OK;
}

EXPORT int IFuzeMatchmaking_RequestGroupList()
{
    groupList.clear();
    for (auto &each : groups)
        groupList.push_back(each.first);
    Queue(CB_ROOM_LIST, RoomList_t{OK, (uint32_t)groupList.size()});
    return OK;
}

EXPORT i64 IFuzeMatchmaking_GetGroupIDByIndex(int index)
{
    return At(groupList, index);
}

EXPORT i64 IFuzeMatchmaking_GetCurrentGroupID() { return currentGroup; }

// Puts the room's members in the group.
EXPORT int IFuzeMatchmaking_GroupJoinRoom(i64 groupId, i64 roomId)
{
    auto group = groups.find(groupId);
    if (group == groups.end())
        return ERR_UNKNOWN_GROUP;
    Room *room = FindRoom(roomId);
    if (!room)
        return ERR_UNKNOWN_ROOM;
    for (i64 member : room->members)
        if (!Has(group->second.members, member))
            group->second.members.push_back(member);
    return OK;
}

// ---- Friends ------------------------------------------------------------------------------

EXPORT uint32_t IFuzeFriends_RequestFriendList(BOOL32 online)
{
    friendList.clear();
    for (const Person &each : friends)
        if (!online || each.state != STATE_OFFLINE)
            friendList.push_back(each.id);
    return (uint32_t)friendList.size();
}

EXPORT i64 IFuzeFriends_GetFriendByIndex(int index)
{
    return At(friendList, index);
}

EXPORT int IFuzeFriends_GetFriendPersonaState(i64 userId)
{
    const Person *person = FindPerson(userId);
    if (person == &self)
        return SelfState();
    return person ? person->state : STATE_OFFLINE;
}

EXPORT const char *IFuzeFriends_GetPlayerNickname(i64 userId)
{
    const Person *person = FindPerson(userId);
    return HandOut(person ? person->name : "");
}

EXPORT const char *IFuzeFriends_GetFriendAvatar(i64 userId)
{
    const Person *person = FindPerson(userId);
    return HandOut(person ? person->avatar : "");
}

// True for a user who is a member of a room, with this game and that room.
EXPORT bool IFuzeFriends_GetFriendGamePlaying(i64 userId, FriendGameInfo_t *info)
{
    for (auto &each : rooms)
        if (Has(each.second.members, userId))
        {
            *info = {gameId, each.first};
            return true;
        }
    return false;
}

EXPORT i64 IFuzeFriends_GetPlayerGroupID(i64 userId)
{
    const Group *group = GroupOf(userId);
    return group ? group->id : 0;
}

EXPORT const char *IFuzeFriends_GetPlayerGroupname(i64 userId)
{
    const Group *group = GroupOf(userId);
    return HandOut(group ? group->name : "");
}

EXPORT void IFuzeFriends_RequestUserInformation(i64 userId)
{
    if (FindPerson(userId))
        Queue(CB_USER_STATE_CHANGE, UserStateChange_t{userId, CHANGE_NICKNAME | CHANGE_AVATAR});
}
