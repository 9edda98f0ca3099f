/*
 * Sends POST form requests from coroutines to PHP endpoints and passes each reply body to a
 * caller-supplied callback or to a Leaderboard. Every request carries the shared hash field and a
 * method field naming the server operation. It is built as a WWWForm, sent with WWW and awaited by
 * yielding the request, so callers must run these methods through StartCoroutine. Time, version,
 * ID and ranking calls go to the address GetURL picks for the player's current server. Account
 * data keyed by phone number and verification code goes to the single DatabaseURL. On a failed
 * request most methods only log the error and never call back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable

public class GameNetwork : MonoBehaviour
{
    [SerializeField] private FreeGiftTimer freeGiftTimer;
    private bool isGettingNetworkTime;

    /// <summary>
    /// Sent as the hash field of every request in this class, so all calls share this one value.
    /// </summary>
    private string hash = "hashcode";

    /// <summary>
    /// Picks the endpoint for the non-account calls from PlayerInformation.NowServer. "us" uses
    /// USServerURL, while "cn" and any other value take the third non-empty entry of the
    /// '|'-separated ServerIPs list.
    /// </summary>
    private string GetURL( )
    {
        switch( PlayerInformation.NowServer )
        {
            case "cn":
                // RemoveEmptyEntries drops blank segments before indexing, so "x||y|z" splits to
                // [x, y, z] and index 2 gives z. The list needs at least three non-empty entries,
                // or the indexing throws IndexOutOfRangeException.
                return PlayerInformation.ServerIPs.Split( new char[] { '|' } , StringSplitOptions.RemoveEmptyEntries )[ 2 ];
            case "us":
                return USServerURL;
            default:
                return PlayerInformation.ServerIPs.Split( new char[] { '|' } , StringSplitOptions.RemoveEmptyEntries )[ 2 ];
        }
    }

    /// <summary>
    /// Public and static, so any code can repoint every account-data call at once; the methods here
    /// read it only through GetDatabaseURL.
    /// </summary>
    public static string DatabaseURL = "http://203.0.113.20/carsbattle2test.php";

    /// <summary>Where the "us" server's methods are posted.</summary>
    public static string USServerURL = "http://203.0.113.10/carsbattle2test.php";

    private string GetDatabaseURL( )
    {
        return DatabaseURL;
    }

    /// <summary>
    /// Reports failure by invoking the action with an empty string rather than skipping it. The
    /// caller is therefore called back whether or not the request succeeds and must treat an empty
    /// string as failure.
    /// </summary>
    public IEnumerator GetNetworkTime( Action<string> action )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "GetTime" );

        // Supplying a form makes WWW send a POST, and yielding the request suspends the coroutine
        // until a response or an error arrives.
        WWW w = new WWW( GetURL( ) , form );
        yield return w;

        // A null error means success; the raw body is then passed on untrimmed.
        if( w.error != null )
        {
            action( string.Empty );
        }
        else
        {
            action( w.text );
        }
    }


    /// <summary>
    /// On error this only logs, and callBack is never invoked, so a caller waiting on the version
    /// gets no reply at all.
    /// </summary>
    public IEnumerator GetServerVersion( Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "GetServerVersion" );

        WWW w = new WWW( GetURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// The reply may carry surrounding whitespace, which the two rank methods strip with Trim
    /// before storing the ID.
    /// </summary>
    public IEnumerator GetNewID( Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "GetNewID" );

        WWW w = new WWW( GetURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Same request pattern as GetServerVersion with a different method name; the caller parses the
    /// combined reply text.
    /// </summary>
    public IEnumerator GetServerVersionAndLimitID( Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "GetServerVersionAndLimitID" );

        WWW w = new WWW( GetURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Submits PlayerInformation.totalKillsQuantity under the stored network ID and routes the
    /// reply to the leaderboard. With no ID yet, it first waits for GetNewID to store one and then
    /// still reports failure, so the kills are only sent on a later call. If GetNewID's request
    /// fails, its callback never runs and the ID stays empty, so the next call tries again.
    /// </summary>
    public IEnumerator UpdateKilledEnemyRank(Leaderboard leaderboard)
    {
        if(PlayerInformation.GetPlayerNetworkID() == string.Empty)
        {
            // Yielding the nested StartCoroutine waits for GetNewID to finish before the failure
            // report below runs.
            yield return StartCoroutine(GetNewID(id => PlayerInformation.SetPlayerNetworkID(id.Trim())));
            leaderboard.GetPlayerInfoFromNetworkFailed();
        }
        else
        {
            WWWForm form = new WWWForm();
            form.AddField("hash", hash);
            form.AddField("method", "UpdateKilledEnemyRank");
            // The int overload of AddField sends the count as its decimal text.
            form.AddField("killedEnemy", PlayerInformation.totalKillsQuantity);
            form.AddField("id", PlayerInformation.GetPlayerNetworkID());

            WWW w = new WWW(GetURL(), form);
            yield return w;

            if (w.error != null)
            {
                leaderboard.GetPlayerInfoFromNetworkFailed();
            }
            else
            {
                leaderboard.GetPlayerInfoFromNetworkSucceed(w.text);
            }
        }
    }

    /// <summary>
    /// Follows the same flow as UpdateKilledEnemyRank, but sends surviveQuantity under the
    /// survivedTimes field.
    /// </summary>
    public IEnumerator UpdateSurvivedTimesRank(Leaderboard leaderboard)
    {
        if(PlayerInformation.GetPlayerNetworkID() == string.Empty)
        {
            yield return StartCoroutine(GetNewID(id => PlayerInformation.SetPlayerNetworkID(id.Trim())));
            leaderboard.GetPlayerInfoFromNetworkFailed();
        }
        else
        {
            WWWForm form = new WWWForm();
            form.AddField("hash", hash);
            form.AddField("method", "UpdateSurvivedTimesRank");
            form.AddField("survivedTimes", PlayerInformation.surviveQuantity);
            form.AddField("id", PlayerInformation.GetPlayerNetworkID());
            
            WWW w = new WWW(GetURL(), form);
            yield return w;

            if (w.error != null)
            {
                leaderboard.GetPlayerInfoFromNetworkFailed();
            }
            else
            {
                leaderboard.GetPlayerInfoFromNetworkSucceed(w.text);
            }
        }
    }

    /// <summary>
    /// Sends the player's ID, name and TodayBestChiJiScore, then hands the server's reply text to
    /// callBack unparsed.
    /// </summary>
    public IEnumerator GetTodayBestRank( Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "GetTodayBestRank" );
        form.AddField( "id" , PlayerInformation.GetPlayerNetworkID( ) );
        form.AddField( "name" , PlayerInformation.MyName );
        form.AddField( "chiji" , PlayerInformation.TodayBestChiJiScore.ToString( ) );

        WWW w = new WWW( GetURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Reports the outcome through the bool: (false, empty string) on error and (true, body)
    /// otherwise. It sends no player fields, so it works before the player has a network ID.
    /// </summary>
    public IEnumerator GetTop10( Action<bool, string> callBack)
    {
        WWWForm form = new WWWForm();
        form.AddField("hash", hash);
        form.AddField("method", "GetTop10");

        WWW w = new WWW(GetURL(), form);
        yield return w;

        if (w.error != null)
        {
            Debug.Log(w.error);
            callBack(false, string.Empty);
        }
        else
        {
            callBack(true, w.text);
        }
    }

    /// <summary>
    /// Sends MonthChiJiCount under the same chiji field name that the daily ranking uses for its
    /// score.
    /// </summary>
    public IEnumerator GetMonthBestRank( Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "GetMonthBestRank" );
        form.AddField( "id" , PlayerInformation.GetPlayerNetworkID( ) );
        form.AddField( "name" , PlayerInformation.MyName );
        form.AddField( "chiji" , PlayerInformation.MonthChiJiCount.ToString( ) );

        WWW w = new WWW( GetURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Sends TotalScore under the score field, with the same ID and name fields as the other rank
    /// queries.
    /// </summary>
    public IEnumerator GetScoreBestRank( Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "GetScoreBestRank" );
        form.AddField( "id" , PlayerInformation.GetPlayerNetworkID( ) );
        form.AddField( "name" , PlayerInformation.MyName );
        form.AddField( "score" , PlayerInformation.TotalScore.ToString( ) );

        WWW w = new WWW( GetURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Uploads a full player record to DatabaseURL in one request. The nickname, friend list and
    /// each data blob are wrapped in single quotes, and the server receives those quotes as part of
    /// the values. ID, money, diamond, vipLv and totalPaymentAmount are sent exactly as given.
    /// </summary>
    public IEnumerator RegisterToServer( string phoneNum , string verificationCode , string ID , string nickName , string money , string diamond , string friendList ,
                                         string charactersData , string parachutesData , string petsData , string boxesData , string personalData , string activeValuelData , string vipLv , string totalPaymentAmount, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "RegisterToServer" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );
        form.AddField( "ID" , ID );
        form.AddField( "nickName" , "\'" + nickName + "\'" );
        form.AddField( "money" , money );
        form.AddField( "diamond" , diamond );

        // An empty list is sent as a quoted single space rather than as two bare quotes.
        if( friendList == string.Empty )
        {
            form.AddField( "friendList" , "\' \'" );
        }
        else
        {
            // Over the limit, only the last FriendsCountLimit entries are kept, and they are
            // written in reverse order.
            if( ChatHandler.Instance.IsOverFriendsCountLimit( ) )
            {
                // 截取列表最后博上个好友
                var allFriends = friendList.Split( new[] { ';' } );
                // The parameter is reused as the accumulator, since Split has already captured the
                // original entries. Split keeps empty entries here, so a trailing ';' in "a;b;"
                // yields three entries, the last one empty.
                friendList = string.Empty;
                // With a limit of 3 and "a;b;c;d;e", there are five entries and i runs 4, 3, 2,
                // producing "e;d;c".
                for( int i = allFriends.Length - 1 ; i >= allFriends.Length - GameCommonProperties.FriendsCountLimit ; i-- )
                {
                    friendList += allFriends[ i ];
                    
                    // The final iteration has i equal to Length minus the limit, so no separator
                    // follows the last kept entry.
                    if( i != allFriends.Length - GameCommonProperties.FriendsCountLimit )
                    {
                        friendList += ";";
                    }
                }
            }

            form.AddField( "friendList" , "\'" + friendList + "\'" );
        }

        form.AddField( "charactersData" , "\'" + charactersData + "\'" );
        form.AddField( "parachutesData" , "\'" + parachutesData + "\'" );
        form.AddField( "petsData" , "\'" + petsData + "\'" );
        form.AddField( "boxesData" , "\'" + boxesData + "\'" );
        form.AddField( "personalData" , "\'" + personalData + "\'" );
        form.AddField( "activeValuelData" , "\'" + activeValuelData + "\'" );
        form.AddField( "vipLv" , vipLv );
        form.AddField( "totalPaymentAmount" , totalPaymentAmount );

        // Uses DatabaseURL rather than GetURL, so the selected server has no effect on
        // registration or the upload methods below.
        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Sends a phone number with a verification code. Every account method below identifies the
    /// player by this same pair of fields.
    /// </summary>
    public IEnumerator UpdateVerificationCodeToServer( string phoneNum , string verificationCode, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UpdateVerificationCode" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Requests the whole stored record for the phone/code pair and passes the reply text to
    /// callBack unparsed.
    /// </summary>
    public IEnumerator GetPlayerAllData( string phoneNum , string verificationCode, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "GetPlayerAllData" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );


        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Repeats RegisterToServer's empty-list and over-limit handling line for line, so a change to
    /// one needs the same change in the other.
    /// </summary>
    public IEnumerator UploadFriendList( string phoneNum , string verificationCode , string friendList, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UploadFriendList" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );

        if( friendList == string.Empty )
        {
            form.AddField( "friendList" , "\' \'" );
        }
        else
        {
            // Same trimming as in RegisterToServer: with a limit of 2 and "a;b;c", i runs 2 then
            // 1, and the list sent is 'c;b'.
            if( ChatHandler.Instance.IsOverFriendsCountLimit( ) )
            {
                // 截取列表最后博上个好友
                var allFriends = friendList.Split( new[] { ';' } );
                friendList = string.Empty;
                for( int i = allFriends.Length - 1 ; i >= allFriends.Length - GameCommonProperties.FriendsCountLimit ; i-- )
                {
                    friendList += allFriends[ i ];

                    if( i != allFriends.Length - GameCommonProperties.FriendsCountLimit )
                    {
                        friendList += ";";
                    }
                }
            }

            form.AddField( "friendList" , "\'" + friendList + "\'" );
        }

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Takes money and diamond as ints and sends their ToString text unquoted, unlike the quoted
    /// data blobs.
    /// </summary>
    public IEnumerator UploadMoneyAndDiamond( string phoneNum , string verificationCode , int money, int diamond, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UploadMoneyAndDiamond" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );
        form.AddField("money", money.ToString());
        form.AddField("diamond", diamond.ToString());

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Each single-blob upload from here on sends one value wrapped in single quotes and passes the
    /// server's reply to callBack only on success.
    /// </summary>
    public IEnumerator UploadCharactersData( string phoneNum , string verificationCode , string charactersData, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UploadCharactersData" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );
        form.AddField( "charactersData" , "\'" + charactersData + "\'" );

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Same pattern as UploadCharactersData, for the parachutes blob.
    /// </summary>
    public IEnumerator UploadParachutesData( string phoneNum , string verificationCode , string parachutesData, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UploadParachutesData" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );
        form.AddField( "parachutesData" , "\'" + parachutesData + "\'" );

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Same pattern as UploadCharactersData, for the pets blob.
    /// </summary>
    public IEnumerator UploadPetsData( string phoneNum , string verificationCode , string petsData, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UploadPetsData" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );
        form.AddField( "petsData" , "\'" + petsData + "\'" );

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Same pattern as UploadCharactersData, for the boxes blob.
    /// </summary>
    public IEnumerator UploadBoxesData( string phoneNum , string verificationCode , string boxesData, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UploadBoxesData" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );
        form.AddField( "boxesData" , "\'" + boxesData + "\'" );

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Same pattern as UploadCharactersData, for the personal blob.
    /// </summary>
    public IEnumerator UploadPersonalData( string phoneNum , string verificationCode , string personalData, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UploadPersonalData" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );
        form.AddField( "personalData" , "\'" + personalData + "\'" );

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Sends its blob under the activeValueData field, while the method name and the field
    /// RegisterToServer sends are spelled activeValuelData.
    /// </summary>
    public IEnumerator UploadActiveValuelData( string phoneNum , string verificationCode , string activeValueData, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UploadActiveValuelData" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );
        form.AddField( "activeValueData" , "\'" + activeValueData + "\'" );

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// vipLv is a caller-formatted string sent without quotes. Its value is logged before the
    /// request so uploads can be traced in the console.
    /// </summary>
    public IEnumerator UploadVipLv( string phoneNum , string verificationCode , string vipLv, Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UploadVipLv" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );
        form.AddField( "vipLv" , vipLv );
        Debug.Log("上传Vip等级：" + vipLv);

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }

    /// <summary>
    /// Like UploadVipLv, it sends the amount unquoted as the caller formatted it, and logs it
    /// before sending.
    /// </summary>
    public IEnumerator UploadTotalPaymentAmount( string phoneNum , string verificationCode , string totalPaymentAmount , Action<string> callBack )
    {
        WWWForm form = new WWWForm( );
        form.AddField( "hash" , hash );
        form.AddField( "method" , "UploadTotalPaymentAmount" );
        form.AddField( "phoneNum" , phoneNum );
        form.AddField( "verificationCode" , verificationCode );
        form.AddField( "totalPaymentAmount" , totalPaymentAmount );
        Debug.Log("上传累计付费金额：" + totalPaymentAmount);

        WWW w = new WWW( GetDatabaseURL( ) , form );
        yield return w;

        if( w.error != null )
        {
            Debug.Log( w.error );
        }
        else
        {
            callBack( w.text );
        }
    }
}
