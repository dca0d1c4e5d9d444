/*
 * Chat channels a message can belong to; None marks no channel.
 */
using System;

namespace Rambo.Chat
{
    [Serializable]
    public enum ChatChannel
    {
        Clan,
        ClanNotify,
        Country,
        User,
        None
    }
}
