/*
 * Drives a networked switcher with 16 outputs over a TCP socket, sending one-line JSON commands
 * and reading JSON replies by plain string search. FunctionMain opens the connection, and the
 * socket-status handler logs in once the status becomes 2. A login reply with status 200 triggers
 * queries for output sources, volumes and mutes, whose replies fill the OUTPUT_SOURCE and
 * OUTPUT_VOLUME outputs and the G_OUTPUT_MUTE array. Button and analog handlers turn 1-based array
 * positions into the device's zero-based output indexes and send routing, volume and mute
 * commands. Routing needs one output press and one input press, held in two shared fields until
 * both are set, and any reply with status 402 causes a new login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace UserModule_EPISODE_EA_RSP_V1_1
{
    /// <summary>
    /// Each instance keeps its own selection, mute and socket state, and every handler reaches the
    /// device through the single CLIENT socket.
    /// </summary>
    public class UserModuleClass_EPISODE_EA_RSP_V1_1 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Base signal numbers for each input and output array; each array takes 16 consecutive
        /// numbers from its base in LogosSplusInitialize, so the digital inputs fill 0 to 79 in
        /// five blocks that do not overlap, and the two analog output arrays use 0 to 15 and 16 to
        /// 31.
        /// </summary>
        const uint SELECT_OUTPUT__DigitalInput__ = 0;
        const uint SELECT_INPUT__DigitalInput__ = 16;
        const uint OUTPUT_VOLUME_UP__DigitalInput__ = 32;
        const uint OUTPUT_VOLUME_DOWN__DigitalInput__ = 48;
        const uint MUTE_OUTPUT__DigitalInput__ = 64;
        const uint SET_OUTPUT_VOLUME__AnalogSerialInput__ = 0;
        const uint OUTPUT_SOURCE__AnalogSerialOutput__ = 0;
        const uint OUTPUT_VOLUME__AnalogSerialOutput__ = 16;
        /// <summary>
        /// Parameter numbers for the address FunctionMain connects to and the credentials API_LOGIN
        /// sends.
        /// </summary>
        const uint IP_ADDRESS__Parameter__ = 10;
        const uint USERNAME__Parameter__ = 11;
        const uint PASSWORD__Parameter__ = 12;
        InOutArray<DigitalInput> SELECT_OUTPUT;
        InOutArray<DigitalInput> SELECT_INPUT;
        InOutArray<DigitalInput> OUTPUT_VOLUME_UP;
        InOutArray<DigitalInput> OUTPUT_VOLUME_DOWN;
        InOutArray<DigitalInput> MUTE_OUTPUT;
        InOutArray<AnalogInput> SET_OUTPUT_VOLUME;
        InOutArray<AnalogOutput> OUTPUT_SOURCE;
        InOutArray<AnalogOutput> OUTPUT_VOLUME;
        SplusTcpClient CLIENT;
        StringParameter IP_ADDRESS;
        StringParameter USERNAME;
        StringParameter PASSWORD;
        /// <summary>
        /// Zero-based output and input chosen by the select buttons, where 99 means no choice yet.
        /// FunctionMain sets both to 99 at start and API_SETOUTPUTSOURCE resets both to 99 after
        /// each route, so the 0 here is replaced at startup.
        /// </summary>
        ushort G_SELECTED_OUTPUT = 0;
        ushort G_SELECTED_INPUT = 0;
        /// <summary>
        /// Last known mute state per zero-based output, 0 or 1, sized 17 in LogosSplusInitialize so
        /// indexes 0 to 16 fit. API_PARSE_MUTE writes it from device replies and
        /// API_TOGGLEOUTPUTMUTE flips it.
        /// </summary>
        ushort[] G_OUTPUT_MUTE;
        short G_CONNECTIONSTATUS = 0;
        /// <summary>
        /// Last socket status stored by the status handler; API_SEND transmits only while it equals
        /// 2, the code GETSOCKETSTATUS reports as Connected.
        /// </summary>
        short G_SOCKETSTATUS = 0;
        SplusNVRAM _SplusNVRAM;
        /// <summary>
        /// Holds no fields, but LogosSplusInitialize still creates it and assigns it to NVRAM.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base ( __caller__ ) {}
            
            
        };
        
        /// <summary>
        /// Wraps a command type and optional pre-built JSON members into one object. With JSON
        /// empty, MAKECMD("get_outputvol", "") gives {"type":"get_outputvol"}; otherwise the
        /// members follow a comma, so ("login", "\"username\":\"u\"") gives
        /// {"type":"login","username":"u"}. The doubled braces in the format strings are
        /// MakeString's escape for literal braces.
        /// </summary>
        CrestronString MAKECMD (  SplusExecutionContext __context__, CrestronString TYPE, CrestronString JSON ) 
            { 
            CrestronString CMD;
             CMD  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this ); 
            
            __context__.SourceCodeLine = 149;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Length( JSON ) < 1))  ) ) 
                { 
                __context__.SourceCodeLine = 150;
                MakeString ( CMD , "{{\"type\":\"{0}\"}}", TYPE ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 152;
                MakeString ( CMD , "{{\"type\":\"{0}\",{1}}}", TYPE , JSON ) ; 
                } 
            
            
            __context__.SourceCodeLine = 155;
                
            return CMD;
            
            }
            
        /// <summary>
        /// Builds "key":value with the value written as given, which lets callers nest an already
        /// formatted array or object, as the set commands do with their [{...}] lists.
        /// </summary>
        CrestronString MAKEKVPAIRNOQUOTES (  SplusExecutionContext __context__, CrestronString KEY, CrestronString VALUE ) 
            { 
            CrestronString KVP;
             KVP  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 512, this ); 
            
            __context__.SourceCodeLine = 162;
            MakeString ( KVP , "\"{0}\":{1}", KEY , VALUE ) ; 
            __context__.SourceCodeLine = 164;
                
            return KVP;
            
            }
            
        /// <summary>
        /// Quotes the value and delegates to MAKEKVPAIRNOQUOTES, so ("value", "5") gives
        /// "value":"5". The value is inserted unescaped, so it must not itself contain a double
        /// quote.
        /// </summary>
        CrestronString MAKEKVPAIR (  SplusExecutionContext __context__, CrestronString KEY, CrestronString VALUE ) 
            { 
            CrestronString QUOTED;
             QUOTED  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 512, this ); 
            
            __context__.SourceCodeLine = 171;
            MakeString ( QUOTED , "\"{0}\"", VALUE ) ; 
            __context__.SourceCodeLine = 173;
                
            return MAKEKVPAIRNOQUOTES ( __context__ , KEY, QUOTED ) ; 
            
            }
            
        /// <summary>
        /// Writes the number unquoted. It passes through a short cast for the {0:d} format, which
        /// is exact for the output indexes 0 to 15 used here.
        /// </summary>
        CrestronString MAKEKVPAIRINT (  SplusExecutionContext __context__, CrestronString KEY, ushort VALUE ) 
            { 
            CrestronString KVP;
             KVP  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 512, this ); 
            
            __context__.SourceCodeLine = 180;
            MakeString ( KVP , "\"{0}\":{1:d}", KEY , (short) ( VALUE ) ) ; 
            __context__.SourceCodeLine = 182;
                
            return KVP;
            
            }
            
        /// <summary>
        /// Reads the number after the first occurrence of the key text. The key is searched without
        /// quotes, so Remove strips through the key and then through the next colon, which also
        /// drops the key's closing quote. The number is what lies before the next comma, or all but
        /// the last character when no comma follows. For {"type":"login","status":200} and key
        /// status, the text left is 200}, no comma is found, and Left drops the brace to give 200.
        /// A missing key returns (ushort)-1, which is 65535.
        /// </summary>
        ushort GETINT (  SplusExecutionContext __context__, CrestronString DATA , CrestronString KEY ) 
            { 
            ushort POS = 0;
            
            CrestronString RESULT;
            RESULT  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
            
            
            __context__.SourceCodeLine = 191;
            // Works on a copy because Remove cuts text out of the string it is given; this keeps
            // the caller's DATA whole for further lookups, as API_PARSERECEIVED reads type and
            // then status from the same reply.
            SetString ( DATA , 1 , RESULT ) ; 
            
            __context__.SourceCodeLine = 193;
            POS = (ushort) ( Functions.Find( KEY , RESULT )) ; 
            
            __context__.SourceCodeLine = 195;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (POS == 0))  ) ) 
                {
                __context__.SourceCodeLine = 196;
                return (ushort)( Functions.ToInteger( -( 1 ) ) ) ; 
                }
            
            __context__.SourceCodeLine = 198;
            Functions.Remove ( KEY , RESULT ) ; 
            __context__.SourceCodeLine = 199;
            Functions.Remove ( ":" , RESULT ) ; 
            
            __context__.SourceCodeLine = 201;
            POS = (ushort) ( Functions.Find( "," , RESULT )) ; 
            
            __context__.SourceCodeLine = 203;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (POS > 0))  ) ) 
                {
                __context__.SourceCodeLine = 204;
                return (ushort)( Functions.Atoi( Functions.Left( RESULT, POS - 1 ) ) ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 206;
                return (ushort)( Functions.Atoi( Functions.Left( RESULT, Functions.Length( RESULT ) - 1 ) ) ) ; 
                }
            
            
            }
            
        /// <summary>
        /// Reads a quoted string value after the first occurrence of the key and returns "" when
        /// the key is absent. For "type":"login", removing through the key and the colon leaves
        /// "login",...; GetC drops the opening quote, the next quote is at position 6, and Left of
        /// 5 returns login. The value must be quoted, because the first character after the colon
        /// is discarded unread; this is why numeric fields parsed with Atoi arrive as "3".
        /// </summary>
        CrestronString GETVALUE (  SplusExecutionContext __context__, CrestronString DATA , CrestronString KEY ) 
            { 
            ushort POS = 0;
            
            CrestronString RESULT;
            RESULT  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
            
            
            __context__.SourceCodeLine = 216;
            // Same copy-before-Remove step as in GETINT, so DATA is not shortened for the caller.
            SetString ( DATA , 1 , RESULT ) ; 
            
            __context__.SourceCodeLine = 218;
            POS = (ushort) ( Functions.Find( KEY , RESULT )) ; 
            
            __context__.SourceCodeLine = 220;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (POS == 0))  ) ) 
                {
                __context__.SourceCodeLine = 221;
                return ""  ; 
                }
            
            __context__.SourceCodeLine = 223;
            Functions.Remove ( KEY , RESULT ) ; 
            __context__.SourceCodeLine = 224;
            Functions.Remove ( ":" , RESULT ) ; 
            __context__.SourceCodeLine = 225;
            Functions.GetC( RESULT ) ; 
            
            __context__.SourceCodeLine = 227;
            POS = (ushort) ( Functions.Find( "\"" , RESULT )) ; 
            
            __context__.SourceCodeLine = 229;
            return Functions.Left( RESULT, POS - 1 )  ; 
            
            }
            
        /// <summary>
        /// Returns the object or array that follows the key, with its delimiters. It returns ""
        /// when the key is missing or when the character right after the colon is neither { nor [,
        /// so a space there also gives "".
        /// </summary>
        CrestronString GETOBJECT (  SplusExecutionContext __context__, CrestronString DATA , CrestronString KEY ) 
            { 
            ushort POS = 0;
            ushort S_POS = 1;
            
            CrestronString S_CHAR;
            CrestronString E_CHAR;
            CrestronString RESULT;
            S_CHAR  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 2, this );
            E_CHAR  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 2, this );
            RESULT  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
            
            
            __context__.SourceCodeLine = 240;
            SetString ( DATA , 1 , RESULT ) ; 
            
            __context__.SourceCodeLine = 242;
            POS = (ushort) ( Functions.Find( KEY , RESULT )) ; 
            
            __context__.SourceCodeLine = 244;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (POS == 0))  ) ) 
                {
                __context__.SourceCodeLine = 245;
                return ""  ; 
                }
            
            __context__.SourceCodeLine = 247;
            Functions.Remove ( KEY , RESULT ) ; 
            __context__.SourceCodeLine = 248;
            Functions.Remove ( ":" , RESULT ) ; 
            
            __context__.SourceCodeLine = 251;
            // S_CHAR keeps the first character after the colon, and it decides which closing
            // character is searched for below.
            MakeString ( S_CHAR , "{0}", Functions.Left( RESULT, 1 ) ) ; 
            
            __context__.SourceCodeLine = 254;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (S_CHAR == "{"))  ) ) 
                {
                __context__.SourceCodeLine = 255;
                E_CHAR  .UpdateValue ( "}"  ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 256;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (S_CHAR == "["))  ) ) 
                    {
                    __context__.SourceCodeLine = 257;
                    E_CHAR  .UpdateValue ( "]"  ) ; 
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 259;
                    return ""  ; 
                    }
                }
            
            
            __context__.SourceCodeLine = 265;
            POS = (ushort) ( Functions.Find( E_CHAR , RESULT )) ; 
            
            __context__.SourceCodeLine = 267;
            // Matches nesting by pairing. POS starts at the first closing character; while another
            // opening character lies after the last one counted but before POS, that opener is
            // counted and POS moves to the next closer. For {"a":{"b":1}}, the first } is at 12
            // and an inner { at 6 precedes it, so POS moves to the } at 13. No further { follows,
            // so Left(RESULT, 13) returns the whole object.
            while ( Functions.TestForTrue  ( ( Functions.TestForTrue( Functions.BoolToInt ( !(Functions.Find( S_CHAR , RESULT , S_POS + 1 ) == 0) ) ) && Functions.TestForTrue( Functions.BoolToInt( POS > Functions.Find( S_CHAR , RESULT , S_POS + 1 ) ) ))  ) ) 
                { 
                __context__.SourceCodeLine = 269;
                S_POS = (ushort) ( Functions.Find( S_CHAR , RESULT , S_POS + 1 )) ; 
                POS = (ushort) ( Functions.Find( E_CHAR , RESULT , POS + 1 )) ; 
                __context__.SourceCodeLine = 267;
                } 
            
            __context__.SourceCodeLine = 272;
            return Functions.Left( RESULT, POS )  ; 
            
            }
            
        /// <summary>
        /// Counts the objects in an array by counting "}," separators and adding one, so
        /// [{..},{..},{..}] with two separators gives 3. Text that does not start with [ and end
        /// with ] returns (ushort)-1, which is 65535. [] gives 0, and any longer text without a
        /// separator gives 1. The count assumes "}," appears only between items.
        /// </summary>
        ushort GETARRAYCOUNT (  SplusExecutionContext __context__, CrestronString ARRAY ) 
            { 
            ushort POS = 0;
            
            ushort COUNT = 0;
            
            
            __context__.SourceCodeLine = 283;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Left( ARRAY, 1 ) != "["))  ) ) 
                {
                __context__.SourceCodeLine = 284;
                return (ushort)( Functions.ToInteger( -( 1 ) ) ) ; 
                }
            
            __context__.SourceCodeLine = 285;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Right( ARRAY, 1 ) != "]"))  ) ) 
                {
                __context__.SourceCodeLine = 286;
                return (ushort)( Functions.ToInteger( -( 1 ) ) ) ; 
                }
            
            
            __context__.SourceCodeLine = 289;
            POS = (ushort) ( Functions.Find( "},", ARRAY )) ; 
            
            __context__.SourceCodeLine = 291;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (POS == 0))  ) ) 
                {
                __context__.SourceCodeLine = 292;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( ARRAY ) > 2 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 293;
                    return 1 ; 
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 295;
                    return 0 ; 
                    }
                
                }
            
            __context__.SourceCodeLine = 298;
            while ( Functions.TestForTrue  ( ( Functions.BoolToInt (POS > 0))  ) ) 
                { 
                __context__.SourceCodeLine = 299;
                COUNT = (ushort) ( (COUNT + 1) ) ; 
                __context__.SourceCodeLine = 300;
                // Searches from two past the last match so the same separator is not counted
                // twice.
                POS = (ushort) ( Functions.Find( "},", ARRAY , POS + 2 )) ; 
                __context__.SourceCodeLine = 298;
                } 
            
            __context__.SourceCodeLine = 303;
            COUNT = (ushort) ( (COUNT + 1) ) ; 
            
            __context__.SourceCodeLine = 305;
            return COUNT ; 
            
            }
            
        /// <summary>
        /// Returns the 1-based INDEX-th object of the array, closing brace included, by walking
        /// "}," separators; an INDEX above the item count returns "". For [{"index":0},{"index":1}]
        /// and INDEX 2, the first separator starts at 12, the loop moves S_POS to 14 and finds no
        /// further separator, so the } at 24 ends the item and Mid(14, 11) returns {"index":1}.
        /// INDEX 0 skips the loop and gives the same result as 1.
        /// </summary>
        CrestronString GETARRAYITEM (  SplusExecutionContext __context__, CrestronString ARRAY , ushort INDEX ) 
            { 
            ushort S_POS = 0;
            ushort E_POS = 0;
            ushort POS = 0;
            
            
            __context__.SourceCodeLine = 315;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (INDEX > GETARRAYCOUNT( __context__ , ARRAY )))  ) ) 
                {
                __context__.SourceCodeLine = 316;
                return ""  ; 
                }
            
            __context__.SourceCodeLine = 318;
            E_POS = (ushort) ( Functions.Find( "},", ARRAY )) ; 
            
            __context__.SourceCodeLine = 321;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (E_POS == 0))  ) ) 
                {
                __context__.SourceCodeLine = 322;
                // Without a separator the array holds a single object, so dropping the first and
                // last characters returns it whole.
                return Functions.Mid( ARRAY, 2, Functions.Length( ARRAY ) - 2 )  ; 
                }
            
            __context__.SourceCodeLine = 326;
            POS = 1 ; 
            __context__.SourceCodeLine = 327;
            S_POS = 2 ; 
            
            __context__.SourceCodeLine = 329;
            // Each pass steps two characters past the previous separator to the next item's
            // opening brace, then finds that item's own separator.
            while ( Functions.TestForTrue  ( ( Functions.BoolToInt (POS < INDEX))  ) ) 
                { 
                __context__.SourceCodeLine = 330;
                S_POS = (ushort) ( (E_POS + 2) ) ; 
                __context__.SourceCodeLine = 331;
                POS = (ushort) ( (POS + 1) ) ; 
                __context__.SourceCodeLine = 332;
                E_POS = (ushort) ( Functions.Find( "},", ARRAY , S_POS )) ; 
                __context__.SourceCodeLine = 329;
                } 
            
            __context__.SourceCodeLine = 336;
            // The last item has no separator after it, so its end is the next } from its start.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (E_POS == 0))  ) ) 
                {
                __context__.SourceCodeLine = 337;
                E_POS = (ushort) ( Functions.Find( "}", ARRAY , S_POS )) ; 
                }
            
            
            __context__.SourceCodeLine = 340;
            return Functions.Mid( ARRAY, S_POS, E_POS - S_POS + 1 )  ; 
            
            }
            
        /// <summary>
        /// Maps a socket status code to text for the trace only; any code outside 0 to 8 gives
        /// "Unknown error".
        /// </summary>
        CrestronString GETSOCKETSTATUS (  SplusExecutionContext __context__, ushort STATUS ) 
            { 
            __context__.SourceCodeLine = 345;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 0))  ) ) 
                {
                __context__.SourceCodeLine = 346;
                return "Not Connected"  ; 
                }
            
            __context__.SourceCodeLine = 348;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 1))  ) ) 
                {
                __context__.SourceCodeLine = 349;
                return "Waiting for Connection"  ; 
                }
            
            __context__.SourceCodeLine = 351;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 2))  ) ) 
                {
                __context__.SourceCodeLine = 352;
                return "Connected"  ; 
                }
            
            __context__.SourceCodeLine = 354;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 3))  ) ) 
                {
                __context__.SourceCodeLine = 355;
                return "Connection Failed"  ; 
                }
            
            __context__.SourceCodeLine = 357;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 4))  ) ) 
                {
                __context__.SourceCodeLine = 358;
                return "Connection Broken Remotely"  ; 
                }
            
            __context__.SourceCodeLine = 360;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 5))  ) ) 
                {
                __context__.SourceCodeLine = 361;
                return "Connection Broken Locally"  ; 
                }
            
            __context__.SourceCodeLine = 363;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 6))  ) ) 
                {
                __context__.SourceCodeLine = 364;
                return "Performing DNS Lookup"  ; 
                }
            
            __context__.SourceCodeLine = 366;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 7))  ) ) 
                {
                __context__.SourceCodeLine = 367;
                return "DNS Lookup Failed"  ; 
                }
            
            __context__.SourceCodeLine = 369;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 8))  ) ) 
                {
                __context__.SourceCodeLine = 370;
                return "DNS Name Resolved"  ; 
                }
            
            __context__.SourceCodeLine = 372;
            return "Unknown error"  ; 
            
            }
            
        /// <summary>
        /// Sends one command terminated by a line feed, character 10, but only while the stored
        /// socket status is 2. At any other status the command is skipped without a trace, so calls
        /// made before the connection is up have no effect.
        /// </summary>
        void API_SEND (  SplusExecutionContext __context__, CrestronString CMD ) 
            { 
            short STATUS = 0;
            
            CrestronString DATA;
            DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 512, this );
            
            
            __context__.SourceCodeLine = 384;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( !(G_SOCKETSTATUS == 2) ))  ) ) 
                {
                __context__.SourceCodeLine = 385;
                return;
                }
            
            
            __context__.SourceCodeLine = 388;
            MakeString ( DATA , "{0}{1}", CMD , Functions.Chr( 10 ) ) ; 
            __context__.SourceCodeLine = 389;
            STATUS = (short) ( Functions.SocketSend( CLIENT , DATA ) ) ; 
            
            __context__.SourceCodeLine = 391;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 0))  ) ) 
                { 
                __context__.SourceCodeLine = 392;
                // A command containing the password key is traced only as login, so the
                // credentials are not written to the trace.
                if ( Functions.Find( "\"password\"" , CMD ) > 0 )
                    Trace( "(API_Send) Sent[login]\r\n") ; 
                else
                    Trace( "(API_Send) Sent[{0}]\r\n", CMD ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 394;
                Trace( "[ERROR] (API_Send) Unable to communicate with device!\r\n") ; 
                } 
            
            
            }
            
        /// <summary>
        /// Sends {"type":"login","username":...,"password":...} built from the two parameters. It
        /// runs when the socket status changes to 2 and again whenever a reply carries status 402.
        /// </summary>
        void API_LOGIN (  SplusExecutionContext __context__ ) 
            { 
            CrestronString DATA;
            DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 402;
            MakeString ( DATA , "{0},{1}", MAKEKVPAIR (  __context__ , "username", USERNAME) , MAKEKVPAIR (  __context__ , "password", PASSWORD) ) ; 
            __context__.SourceCodeLine = 404;
            API_SEND (  __context__ , MAKECMD( __context__ , "login", DATA) ) ; 
            
            }
            
        void API_GETOUTPUTSOURCE (  SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 409;
            API_SEND (  __context__ , MAKECMD( __context__ , "get_outputsource1", "") ) ; 
            
            }
            
        void API_GETOUTPUTVOLUME (  SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 414;
            API_SEND (  __context__ , MAKECMD( __context__ , "get_outputvol", "") ) ; 
            
            }
            
        void API_GETMUTEOUTPUT (  SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 419;
            API_SEND (  __context__ , MAKECMD( __context__ , "get_muteoutput", "") ) ; 
            
            }
            
        /// <summary>
        /// Routes once both an output and an input are chosen; if either is still 99 it returns and
        /// the other choice stays stored. With output button 3 and input button 5, the zero-based
        /// values are 2 and 4, and the command is
        /// {"type":"set_outputsource1","value":[{"index":2,"value":"5"}]}. The output stays
        /// zero-based, but the input is sent 1-based and quoted.
        /// </summary>
        void API_SETOUTPUTSOURCE (  SplusExecutionContext __context__, ushort OUTPUT , ushort INPUT ) 
            { 
            CrestronString DATA;
            DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 426;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.BoolToInt ( OUTPUT == 99) ) || Functions.TestForTrue( Functions.BoolToInt ( INPUT == 99) ) ))  ) ) 
                {
                __context__.SourceCodeLine = 427;
                return;
                }
            
            
            __context__.SourceCodeLine = 429;
            Trace( "(API_SetOutputSource) Output[{0:d}] Input[{1:d}]\r\n", (short)OUTPUT, (short)INPUT ) ; 
            
            __context__.SourceCodeLine = 431;
            MakeString ( DATA , "[{{{0},{1}}}]", MAKEKVPAIRINT (  __context__ , "index", OUTPUT) , MAKEKVPAIR (  __context__ , "value", Functions.ItoA( INPUT + 1 )) ) ; 
            
            __context__.SourceCodeLine = 434;
            // Both choices are cleared before sending, so the next route needs a fresh output
            // press and input press. They are cleared even when API_SEND skips the command because
            // the socket is not connected.
            G_SELECTED_INPUT = 99 ; 
            __context__.SourceCodeLine = 435;
            G_SELECTED_OUTPUT = 99 ; 
            
            __context__.SourceCodeLine = 437;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_outputsource1", MAKEKVPAIRNOQUOTES (  __context__ , "value", DATA)) ) ; 
            
            }
            
        /// <summary>
        /// Sends an absolute level for one zero-based output, written as a quoted decimal. Level 30
        /// on output index 3 gives {"type":"set_outputvol","value":[{"index":3,"value":"30"}]}.
        /// </summary>
        void API_SETOUTPUTVOLUME (  SplusExecutionContext __context__, ushort OUTPUT , short LEVEL ) 
            { 
            CrestronString DATA;
            CrestronString VALUE;
            DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
            VALUE  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 16, this );
            
            
            __context__.SourceCodeLine = 445;
            MakeString ( VALUE , "{0:d}", LEVEL ) ; 
            
            __context__.SourceCodeLine = 447;
            MakeString ( DATA , "[{{{0},{1}}}]", MAKEKVPAIRINT (  __context__ , "index", OUTPUT) , MAKEKVPAIR (  __context__ , "value", VALUE) ) ; 
            
            __context__.SourceCodeLine = 449;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_outputvol", MAKEKVPAIRNOQUOTES (  __context__ , "value", DATA)) ) ; 
            
            }
            
        /// <summary>
        /// Sends one relative step as set_outputvolsign with the value vol_up. The new level is
        /// read back when the button's release handler calls API_GETOUTPUTVOLUME.
        /// </summary>
        void API_OUTPUTVOLUMEUP (  SplusExecutionContext __context__, ushort OUTPUT ) 
            { 
            CrestronString DATA;
            DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 455;
            MakeString ( DATA , "[{{{0},{1}}}]", MAKEKVPAIRINT (  __context__ , "index", OUTPUT) , MAKEKVPAIR (  __context__ , "value", "vol_up") ) ; 
            
            __context__.SourceCodeLine = 457;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_outputvolsign", MAKEKVPAIRNOQUOTES (  __context__ , "value", DATA)) ) ; 
            
            }
            
        /// <summary>
        /// The same command as API_OUTPUTVOLUMEUP, with vol_down as the value.
        /// </summary>
        void API_OUTPUTVOLUMEDOWN (  SplusExecutionContext __context__, ushort OUTPUT ) 
            { 
            CrestronString DATA;
            DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 463;
            MakeString ( DATA , "[{{{0},{1}}}]", MAKEKVPAIRINT (  __context__ , "index", OUTPUT) , MAKEKVPAIR (  __context__ , "value", "vol_down") ) ; 
            
            __context__.SourceCodeLine = 465;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_outputvolsign", MAKEKVPAIRNOQUOTES (  __context__ , "value", DATA)) ) ; 
            
            }
            
        /// <summary>
        /// Flips the stored mute state for the output and sends the new state as "1" or "0". The
        /// state changes before API_SEND runs, so it is flipped even when the send is skipped,
        /// until a get_muteoutput reply overwrites it through API_PARSE_MUTE. OUTPUT comes from a
        /// 1-based element minus one, so it is 0 to 15 and fits the 17-entry array.
        /// </summary>
        void API_TOGGLEOUTPUTMUTE (  SplusExecutionContext __context__, ushort OUTPUT ) 
            { 
            CrestronString DATA;
            CrestronString VALUE;
            DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
            VALUE  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 2, this );
            
            
            __context__.SourceCodeLine = 476;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (G_OUTPUT_MUTE[ OUTPUT ] == 0))  ) ) 
                {
                __context__.SourceCodeLine = 477;
                VALUE  .UpdateValue ( "1"  ) ; 
                __context__.SourceCodeLine = 478;
                G_OUTPUT_MUTE [ OUTPUT] = 1 ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 480;
                VALUE  .UpdateValue ( "0"  ) ; 
                __context__.SourceCodeLine = 481;
                G_OUTPUT_MUTE [ OUTPUT] = 0 ; 
                }
            
            
            __context__.SourceCodeLine = 484;
            MakeString ( DATA , "[{{{0},{1}}}]", MAKEKVPAIRINT (  __context__ , "index", OUTPUT) , MAKEKVPAIR (  __context__ , "value", VALUE) ) ; 
            
            __context__.SourceCodeLine = 486;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_muteoutput", MAKEKVPAIRNOQUOTES (  __context__ , "value", DATA)) ) ; 
            
            }
            
        /// <summary>
        /// Requests the current sources, volumes and mutes in that order, and API_PARSERECEIVED
        /// dispatches each reply by its type. It runs after every login reply with status 200.
        /// </summary>
        void API_INIT (  SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 491;
            Trace( "(API_Init)\r\n") ; 
            
            __context__.SourceCodeLine = 493;
            API_GETOUTPUTSOURCE (  __context__  ) ; 
            __context__.SourceCodeLine = 494;
            API_GETOUTPUTVOLUME (  __context__  ) ; 
            __context__.SourceCodeLine = 495;
            API_GETMUTEOUTPUT (  __context__  ) ; 
            
            }
            
        /// <summary>
        /// Only status 200 counts as success and starts API_INIT. Any other value, including the
        /// 65535 from a reply without a status key, only traces the failure.
        /// </summary>
        void API_PARSE_LOGIN (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            ushort STATUS = 0;
            
            
            
            __context__.SourceCodeLine = 504;
            STATUS = GETINT( __context__ , DATA , "status") ; 
            
            __context__.SourceCodeLine = 506;
            Trace( "(API_Parse_Login) Status[{0:d}]\r\n", (short)STATUS ) ; 
            
            __context__.SourceCodeLine = 508;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 200))  ) ) 
                { 
                __context__.SourceCodeLine = 509;
                Trace( "Successfully logged in!\r\n") ; 
                __context__.SourceCodeLine = 510;
                API_INIT (  __context__  ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 512;
                Trace( "Failed to login! Please double check username and password!\r\n") ; 
                } 
            
            
            }
            
        /// <summary>
        /// Applies a reply such as {"type":"get_outputsource1","value":[{"index":0,"value":"3"}]}.
        /// The value array is extracted, each item's zero-based index is raised by one to address
        /// OUTPUT_SOURCE, and its quoted value goes through Atoi, so this example sets
        /// OUTPUT_SOURCE[1] to 3.
        /// </summary>
        void API_PARSE_SOURCES (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            ushort V_COUNT = 0;
            
            ushort ITEM = 0;
            ushort INDEX = 0;
            ushort VALUE = 0;
            CrestronString VALUES;
            CrestronString V_VALUE;
            VALUES  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
            V_VALUE  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 527;
            // GETOBJECT uses the first "value" key found anywhere in the reply text, so the outer
            // array has to be the first such key; an empty result ends parsing.
            VALUES  .UpdateValue ( GETOBJECT (  __context__ , DATA, "value")  ) ; 
            
            __context__.SourceCodeLine = 528;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( VALUES ) < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 529;
                return;
                }
            
            
            __context__.SourceCodeLine = 531;
            V_COUNT = GETARRAYCOUNT( __context__ , VALUES ) ; 
            
            __context__.SourceCodeLine = 532;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( V_COUNT < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 533;
                return;
                }
            
            
            __context__.SourceCodeLine = 535;
            for ( ITEM = 1; (ITEM >= 1) && (ITEM <= V_COUNT); ITEM++ ) 
                { 
                __context__.SourceCodeLine = 536;
                V_VALUE  .UpdateValue ( GETARRAYITEM (  __context__ , VALUES, ITEM )  ) ; 
                
                __context__.SourceCodeLine = 537;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( V_VALUE ) < 1 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 538;
                    return;
                    }
                
                
                __context__.SourceCodeLine = 540;
                // A missing index makes GETINT return 65535, which wraps to 0 when one is added,
                // so the range check below rejects it.
                INDEX = (ushort) ( (GETINT( __context__ , V_VALUE, "index") + 1) ) ; 
                
                __context__.SourceCodeLine = 541;
                // Any item with an index or source outside 1 to 16 ends the whole loop, so later
                // items in the same reply are not applied.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.BoolToInt ( INDEX < 1) ) || Functions.TestForTrue( Functions.BoolToInt ( INDEX > 16) ) ))  ) ) 
                    {
                    __context__.SourceCodeLine = 542;
                    return;
                    }
                
                
                __context__.SourceCodeLine = 544;
                VALUE = (ushort) ( Functions.Atoi( GETVALUE( __context__ , V_VALUE, "value") ) ) ; 
                
                __context__.SourceCodeLine = 545;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.BoolToInt ( VALUE < 1) ) || Functions.TestForTrue( Functions.BoolToInt ( VALUE > 16) ) ))  ) ) 
                    {
                    __context__.SourceCodeLine = 546;
                    return;
                    }
                
                
                __context__.SourceCodeLine = 548;
                OUTPUT_SOURCE[ INDEX ] .Value = VALUE ; 
                __context__.SourceCodeLine = 535;
                } 
            
            
            }
            
        void API_PARSE_VOLUME (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            ushort V_COUNT = 0;
            
            ushort ITEM = 0;
            ushort INDEX = 0;
            short VALUE = 0;
            CrestronString VALUES;
            CrestronString V_VALUE;
            VALUES  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
            V_VALUE  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 563;
            VALUES  .UpdateValue ( GETOBJECT (  __context__ , DATA, "value")  ) ; 
            
            __context__.SourceCodeLine = 564;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( VALUES ) < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 565;
                return;
                }
            
            
            __context__.SourceCodeLine = 567;
            V_COUNT = GETARRAYCOUNT( __context__ , VALUES ) ; 
            
            __context__.SourceCodeLine = 568;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( V_COUNT < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 569;
                return;
                }
            
            
            __context__.SourceCodeLine = 571;
            for ( ITEM = 1; (ITEM >= 1) && (ITEM <= V_COUNT); ITEM++ ) 
                { 
                __context__.SourceCodeLine = 572;
                V_VALUE  .UpdateValue ( GETARRAYITEM (  __context__ , VALUES, ITEM )  ) ; 
                
                __context__.SourceCodeLine = 573;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( V_VALUE ) < 1 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 574;
                    return;
                    }
                
                
                __context__.SourceCodeLine = 576;
                // Same index handling as in API_PARSE_SOURCES: the device's zero-based index plus
                // one addresses the 1-based OUTPUT_VOLUME array, and a missing index wraps to 0
                // and is rejected.
                INDEX = (ushort) ( (GETINT( __context__ , V_VALUE, "index") + 1) ) ; 
                
                __context__.SourceCodeLine = 577;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.BoolToInt ( INDEX < 1) ) || Functions.TestForTrue( Functions.BoolToInt ( INDEX > 16) ) ))  ) ) 
                    {
                    __context__.SourceCodeLine = 578;
                    return;
                    }
                
                
                __context__.SourceCodeLine = 580;
                // The level has no range check. The short from Atoi is written through a ushort
                // cast, so a negative result would show as a large analog value; for example, -1
                // becomes 65535.
                VALUE = (short) ( Functions.Atoi( GETVALUE( __context__ , V_VALUE, "value") ) ) ; 
                
                
                __context__.SourceCodeLine = 582;
                OUTPUT_VOLUME[ INDEX ] .Value = (ushort) ( VALUE ) ; 
                __context__.SourceCodeLine = 571;
                } 
            
            
            }
            
        void API_PARSE_MUTE (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            ushort V_COUNT = 0;
            
            ushort ITEM = 0;
            ushort INDEX = 0;
            short VALUE = 0;
            CrestronString VALUES;
            CrestronString V_VALUE;
            VALUES  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
            V_VALUE  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 597;
            VALUES  .UpdateValue ( GETOBJECT (  __context__ , DATA, "value")  ) ; 
            
            __context__.SourceCodeLine = 598;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( VALUES ) < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 599;
                return;
                }
            
            
            __context__.SourceCodeLine = 601;
            V_COUNT = GETARRAYCOUNT( __context__ , VALUES ) ; 
            
            __context__.SourceCodeLine = 602;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( V_COUNT < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 603;
                return;
                }
            
            
            __context__.SourceCodeLine = 605;
            for ( ITEM = 1; (ITEM >= 1) && (ITEM <= V_COUNT); ITEM++ ) 
                { 
                __context__.SourceCodeLine = 606;
                V_VALUE  .UpdateValue ( GETARRAYITEM (  __context__ , VALUES, ITEM )  ) ; 
                
                __context__.SourceCodeLine = 607;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( V_VALUE ) < 1 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 608;
                    return;
                    }
                
                
                __context__.SourceCodeLine = 610;
                // Unlike sources and volume, the index stays zero-based, because G_OUTPUT_MUTE
                // uses the same zero-based indexes as API_TOGGLEOUTPUTMUTE. Values up to 16 pass,
                // and the 65535 from a missing index is rejected.
                INDEX = GETINT( __context__ , V_VALUE, "index") ; 
                
                __context__.SourceCodeLine = 611;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( INDEX > 16 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 612;
                    return;
                    }
                
                
                __context__.SourceCodeLine = 614;
                VALUE = (short) ( Functions.Atoi( GETVALUE( __context__ , V_VALUE, "value") ) ) ; 
                
                __context__.SourceCodeLine = 615;
                // Only 0 or 1 is stored; any other value ends the loop, so the remaining items are
                // skipped.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.BoolToInt ( !(VALUE == 0) ) ) && Functions.TestForTrue( Functions.BoolToInt ( !(VALUE == 1) ) ) ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 616;
                    return;
                    }
                
                
                __context__.SourceCodeLine = 618;
                G_OUTPUT_MUTE [ INDEX] = (ushort) ( VALUE ) ; 
                __context__.SourceCodeLine = 605;
                } 
            
            
            }
            
        /// <summary>
        /// Dispatches a reply by its type string after checking its status. Status 402 is handled
        /// before any type: it logs in again and the reply is discarded. Replies to the three set
        /// commands are accepted without action. Any type not listed, including the "" of a reply
        /// without a type key, reaches the Unknown Type trace.
        /// </summary>
        void API_PARSERECEIVED (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            CrestronString TYPE;
            ushort STATUS = 0;
            TYPE  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, this );
            
            
            
            __context__.SourceCodeLine = 627;
            TYPE  .UpdateValue ( GETVALUE (  __context__ , DATA, "type")  ) ; 
            
            __context__.SourceCodeLine = 628;
            STATUS = GETINT( __context__ , DATA , "status") ; 
            
            
            __context__.SourceCodeLine = 632;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 402))  ) ) 
                { 
                __context__.SourceCodeLine = 633;
                Trace( "(API_ParseReceived) Unauthorized, attempting to login.") ; 
                __context__.SourceCodeLine = 634;
                API_LOGIN (  __context__  ) ; 
                __context__.SourceCodeLine = 635;
                return;
                } 
            
            __context__.SourceCodeLine = 638;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "login"))  ) ) 
                { 
                __context__.SourceCodeLine = 639;
                API_PARSE_LOGIN (  __context__ , DATA) ; 
                return;
                } 
            
            else 
                {
                __context__.SourceCodeLine = 640;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "get_outputsource1"))  ) ) 
                    { 
                    __context__.SourceCodeLine = 641;
                    API_PARSE_SOURCES (  __context__ , DATA) ; 
                    return;
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 642;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "get_outputvol"))  ) ) 
                        { 
                        __context__.SourceCodeLine = 643;
                        API_PARSE_VOLUME (  __context__ , DATA) ; 
                        return;
                        } 
                    
                    else 
                        {
                        __context__.SourceCodeLine = 644;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "get_muteoutput"))  ) ) 
                            { 
                            __context__.SourceCodeLine = 645;
                            API_PARSE_MUTE (  __context__ , DATA) ; 
                            return;
                            } 
                        
                        else 
                            {
                            __context__.SourceCodeLine = 646;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "set_muteoutput"))  ) ) 
                                { 
                                return;
                                } 
                            
                            __context__.SourceCodeLine = 648;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "set_outputsource1"))  ) ) 
                                { 
                                return;
                                } 
                            
                            __context__.SourceCodeLine = 650;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "set_outputvol"))  ) ) 
                                { 
                                return;
                                } 
                            
                            }
                        
                        }
                    
                    }
                
                }
            
            __context__.SourceCodeLine = 653;
            Trace( "(API_ParseReceived) Unknown Type!\r\n") ; 
            
            }
            
        /// <summary>
        /// All 16 volume-up inputs share this handler. GetLastModifiedArrayIndex gives the 1-based
        /// element pressed, and subtracting one gives the device's zero-based output, so element 1
        /// addresses output index 0.
        /// </summary>
        object OUTPUT_VOLUME_UP_OnPush_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                ushort POS = 0;
                
                
                __context__.SourceCodeLine = 665;
                POS = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
                
                __context__.SourceCodeLine = 667;
                Trace( "(OUTPUT_VOLUME_UP) [{0:d}]\r\n", (short)POS ) ; 
                
                __context__.SourceCodeLine = 669;
                API_OUTPUTVOLUMEUP (  __context__ , (ushort)( (POS - 1) )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// On release, asks for every output volume so OUTPUT_VOLUME shows the result of the steps just
    /// sent.
    /// </summary>
    object OUTPUT_VOLUME_UP_OnRelease_1 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 674;
            API_GETOUTPUTVOLUME (  __context__  ) ; 
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( __SignalEventArg__ ); }
        return this;
        
    }
    
/// <summary>
/// Mirrors the volume-up push handler: the 1-based element minus one becomes the zero-based output
/// stepped down.
/// </summary>
object OUTPUT_VOLUME_DOWN_OnPush_2 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort POS = 0;
        
        
        __context__.SourceCodeLine = 680;
        POS = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        
        __context__.SourceCodeLine = 682;
        Trace( "(OUTPUT_VOLUME_DOWN) [{0:d}]\r\n", (short)POS ) ; 
        
        __context__.SourceCodeLine = 684;
        API_OUTPUTVOLUMEDOWN (  __context__ , (ushort)( (POS - 1) )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// On release, refreshes all volumes the same way the volume-up release does.
/// </summary>
object OUTPUT_VOLUME_DOWN_OnRelease_3 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 689;
        API_GETOUTPUTVOLUME (  __context__  ) ; 
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Toggles mute on the pressed element's output, converting the 1-based element to a zero-based
/// index as the volume handlers do.
/// </summary>
object MUTE_OUTPUT_OnPush_4 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort POS = 0;
        
        
        __context__.SourceCodeLine = 696;
        POS = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        
        __context__.SourceCodeLine = 698;
        Trace( "(MUTE_OUTPUT) [{0:d}]\r\n", (short)POS ) ; 
        
        __context__.SourceCodeLine = 700;
        API_TOGGLEOUTPUTMUTE (  __context__ , (ushort)( (POS - 1) )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Stores the chosen output and tries to route. If no input has been chosen since the last route,
/// API_SETOUTPUTSOURCE sees input 99 and returns, and this output is kept for the next input press.
/// </summary>
object SELECT_OUTPUT_OnPush_5 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort POS = 0;
        
        
        __context__.SourceCodeLine = 706;
        POS = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        
        __context__.SourceCodeLine = 708;
        Trace( "(SELECT_OUTPUT) [{0:d}]\r\n", (short)POS ) ; 
        
        __context__.SourceCodeLine = 710;
        G_SELECTED_OUTPUT = (ushort) ( (POS - 1) ) ; 
        
        __context__.SourceCodeLine = 712;
        API_SETOUTPUTSOURCE (  __context__ , G_SELECTED_OUTPUT, G_SELECTED_INPUT) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Mirror of the output select, so either order of presses completes the route on the second press.
/// </summary>
object SELECT_INPUT_OnPush_6 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort POS = 0;
        
        
        __context__.SourceCodeLine = 718;
        POS = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        
        __context__.SourceCodeLine = 720;
        Trace( "(SELECT_INPUT) [{0:d}]\r\n", (short)POS ) ; 
        
        __context__.SourceCodeLine = 722;
        G_SELECTED_INPUT = (ushort) ( (POS - 1) ) ; 
        
        __context__.SourceCodeLine = 724;
        API_SETOUTPUTSOURCE (  __context__ , G_SELECTED_OUTPUT, G_SELECTED_INPUT) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Runs on each analog change and sends the new level as an absolute volume. The value is read as a
/// signed short, so analog values above 32767 are sent as negative numbers; for example, 40000 is
/// sent as -25536.
/// </summary>
object SET_OUTPUT_VOLUME_OnChange_7 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        short LEVEL = 0;
        
        ushort POS = 0;
        
        
        __context__.SourceCodeLine = 731;
        POS = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        
        __context__.SourceCodeLine = 733;
        Trace( "(SET_OUTPUT_VOLUME) [{0:d}] - {1:d}\r\n", (short)POS, (short)SET_OUTPUT_VOLUME [ POS] .UshortValue ) ; 
        
        __context__.SourceCodeLine = 735;
        LEVEL = SET_OUTPUT_VOLUME[ POS ] .ShortValue ; 
        
        __context__.SourceCodeLine = 737;
        API_SETOUTPUTVOLUME (  __context__ , (ushort)( (POS - 1) ), LEVEL) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Only traces; login starts from the status handler, not here.
/// </summary>
object CLIENT_OnSocketConnect_8 ( Object __Info__ )

    { 
    SocketEventInfo __socketInfo__ = (SocketEventInfo)__Info__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__socketInfo__);
        __context__.SourceCodeLine = 742;
        Trace( "(SOCKETCONNECT)\r\n") ; 
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __socketInfo__ ); }
    return this;
    
}

/// <summary>
/// Only traces; the status handler updates G_SOCKETSTATUS, and that change is what makes API_SEND
/// stop sending.
/// </summary>
object CLIENT_OnSocketDisconnect_9 ( Object __Info__ )

    { 
    SocketEventInfo __socketInfo__ = (SocketEventInfo)__Info__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__socketInfo__);
        __context__.SourceCodeLine = 747;
        Trace( "(SOCKETDISCONNECT)\r\n") ; 
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __socketInfo__ ); }
    return this;
    
}

/// <summary>
/// Moves everything in the receive buffer into DATA and clears the buffer so the next event does
/// not parse the same bytes again. The whole chunk is parsed as one reply, and each lookup in it
/// takes the first match.
/// </summary>
object CLIENT_OnSocketReceive_10 ( Object __Info__ )

    { 
    SocketEventInfo __socketInfo__ = (SocketEventInfo)__Info__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__socketInfo__);
        CrestronString DATA;
        DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 10240, this );
        
        
        __context__.SourceCodeLine = 754;
        DATA  .UpdateValue ( CLIENT . SocketRxBuf  ) ; 
        
        __context__.SourceCodeLine = 756;
        Functions.ClearBuffer( CLIENT . SocketRxBuf ) ; 
        
        __context__.SourceCodeLine = 758;
        Trace( "(SOCKETRECEIVE): Data Received: {0}\r\n", DATA ) ; 
        
        __context__.SourceCodeLine = 760;
        API_PARSERECEIVED (  __context__ , DATA) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __socketInfo__ ); }
    return this;
    
}

/// <summary>
/// Acts only when the status differs from the stored one, so repeated reports of the same status do
/// not cause repeated logins; a change to 2 starts the login that begins the query chain.
/// </summary>
object CLIENT_OnSocketStatus_11 ( Object __Info__ )

    { 
    SocketEventInfo __socketInfo__ = (SocketEventInfo)__Info__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__socketInfo__);
        ushort STATUS = 0;
        
        
        __context__.SourceCodeLine = 767;
        STATUS = (ushort) ( __socketInfo__.SocketStatus ) ; 
        
        __context__.SourceCodeLine = 769;
        Trace( "(SOCKETSTATUS): Status: {0}\r\n", GETSOCKETSTATUS (  __context__ , STATUS ) ) ; 
        
        __context__.SourceCodeLine = 771;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( !(STATUS == G_SOCKETSTATUS) ))  ) ) 
            { 
            __context__.SourceCodeLine = 772;
            G_SOCKETSTATUS = (short) ( STATUS ) ; 
            
            __context__.SourceCodeLine = 774;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (G_SOCKETSTATUS == 2))  ) ) 
                {
                __context__.SourceCodeLine = 775;
                API_LOGIN (  __context__  ) ; 
                }
            
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __socketInfo__ ); }
    return this;
    
}

/// <summary>
/// Sets both selections to 99 before WaitForInitializationComplete, then opens the client
/// connection to the IP_ADDRESS parameter on port 8080. Everything after this runs from socket
/// events and input handlers.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        __context__.SourceCodeLine = 791;
        G_SELECTED_OUTPUT = 99 ; 
        __context__.SourceCodeLine = 792;
        G_SELECTED_INPUT = 99 ; 
        
        __context__.SourceCodeLine = 794;
        WaitForInitializationComplete ( ) ; 
        __context__.SourceCodeLine = 801;
        G_CONNECTIONSTATUS = (short) ( Functions.SocketConnectClient( CLIENT , IP_ADDRESS , 8080, 1 ) ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( ); }
    return __obj__;
    }
    
    /// <summary>
    /// Creates the socket client with a capacity of 10240, which matches the DATA capacity in the
    /// receive handler. Each 16-element array gets 1-based indexes i+1 tied to signal numbers
    /// base+i, and every element shares one handler that finds its element through
    /// GetLastModifiedArrayIndex.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        SocketInfo __socketinfo__ = new SocketInfo( 1, this );
        InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
        
        _SplusNVRAM = new SplusNVRAM( this );
        
        // 17 entries, so zero-based output indexes 0 to 16 can be used directly without
        // adjustment.
        G_OUTPUT_MUTE  = new ushort[ 17 ];
        CLIENT  = new SplusTcpClient ( 10240, this );
        SELECT_OUTPUT  = new InOutArray<DigitalInput>( 16, this );
        for( uint i = 0; i < 16; i++ )
        {
            SELECT_OUTPUT [i+1] = new DigitalInput( SELECT_OUTPUT__DigitalInput__ + i, SELECT_OUTPUT__DigitalInput__, this );
            m_DigitalInputList.Add( SELECT_OUTPUT__DigitalInput__ + i, SELECT_OUTPUT [i+1] );
        }
        
        SELECT_INPUT  = new InOutArray<DigitalInput>( 16, this );
        for( uint i = 0; i < 16; i++ )
        {
            SELECT_INPUT [i+1] = new DigitalInput( SELECT_INPUT__DigitalInput__ + i, SELECT_INPUT__DigitalInput__, this );
            m_DigitalInputList.Add( SELECT_INPUT__DigitalInput__ + i, SELECT_INPUT [i+1] );
        }
        
        OUTPUT_VOLUME_UP  = new InOutArray<DigitalInput>( 16, this );
        for( uint i = 0; i < 16; i++ )
        {
            OUTPUT_VOLUME_UP [i+1] = new DigitalInput( OUTPUT_VOLUME_UP__DigitalInput__ + i, OUTPUT_VOLUME_UP__DigitalInput__, this );
            m_DigitalInputList.Add( OUTPUT_VOLUME_UP__DigitalInput__ + i, OUTPUT_VOLUME_UP [i+1] );
        }
        
        OUTPUT_VOLUME_DOWN  = new InOutArray<DigitalInput>( 16, this );
        for( uint i = 0; i < 16; i++ )
        {
            OUTPUT_VOLUME_DOWN [i+1] = new DigitalInput( OUTPUT_VOLUME_DOWN__DigitalInput__ + i, OUTPUT_VOLUME_DOWN__DigitalInput__, this );
            m_DigitalInputList.Add( OUTPUT_VOLUME_DOWN__DigitalInput__ + i, OUTPUT_VOLUME_DOWN [i+1] );
        }
        
        MUTE_OUTPUT  = new InOutArray<DigitalInput>( 16, this );
        for( uint i = 0; i < 16; i++ )
        {
            MUTE_OUTPUT [i+1] = new DigitalInput( MUTE_OUTPUT__DigitalInput__ + i, MUTE_OUTPUT__DigitalInput__, this );
            m_DigitalInputList.Add( MUTE_OUTPUT__DigitalInput__ + i, MUTE_OUTPUT [i+1] );
        }
        
        SET_OUTPUT_VOLUME  = new InOutArray<AnalogInput>( 16, this );
        for( uint i = 0; i < 16; i++ )
        {
            SET_OUTPUT_VOLUME [i+1] = new AnalogInput( SET_OUTPUT_VOLUME__AnalogSerialInput__ + i, SET_OUTPUT_VOLUME__AnalogSerialInput__, this );
            m_AnalogInputList.Add( SET_OUTPUT_VOLUME__AnalogSerialInput__ + i, SET_OUTPUT_VOLUME [i+1] );
        }
        
        OUTPUT_SOURCE  = new InOutArray<AnalogOutput>( 16, this );
        for( uint i = 0; i < 16; i++ )
        {
            OUTPUT_SOURCE [i+1] = new AnalogOutput( OUTPUT_SOURCE__AnalogSerialOutput__ + i, this );
            m_AnalogOutputList.Add( OUTPUT_SOURCE__AnalogSerialOutput__ + i, OUTPUT_SOURCE [i+1] );
        }
        
        OUTPUT_VOLUME  = new InOutArray<AnalogOutput>( 16, this );
        for( uint i = 0; i < 16; i++ )
        {
            OUTPUT_VOLUME [i+1] = new AnalogOutput( OUTPUT_VOLUME__AnalogSerialOutput__ + i, this );
            m_AnalogOutputList.Add( OUTPUT_VOLUME__AnalogSerialOutput__ + i, OUTPUT_VOLUME [i+1] );
        }
        
        IP_ADDRESS = new StringParameter( IP_ADDRESS__Parameter__, this );
        m_ParameterList.Add( IP_ADDRESS__Parameter__, IP_ADDRESS );
        
        USERNAME = new StringParameter( USERNAME__Parameter__, this );
        m_ParameterList.Add( USERNAME__Parameter__, USERNAME );
        
        PASSWORD = new StringParameter( PASSWORD__Parameter__, this );
        m_ParameterList.Add( PASSWORD__Parameter__, PASSWORD );
        
        // Handlers are attached after all inputs exist. The select and mute buttons handle push
        // only, while the volume step buttons handle push and release.
        for( uint i = 0; i < 16; i++ )
            SELECT_OUTPUT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECT_OUTPUT_OnPush_5, false ) );
        
        for( uint i = 0; i < 16; i++ )
            SELECT_INPUT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECT_INPUT_OnPush_6, false ) );
        
        for( uint i = 0; i < 16; i++ )
            OUTPUT_VOLUME_UP[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( OUTPUT_VOLUME_UP_OnPush_0, false ) );
            
        for( uint i = 0; i < 16; i++ )
            OUTPUT_VOLUME_UP[i+1].OnDigitalRelease.Add( new InputChangeHandlerWrapper( OUTPUT_VOLUME_UP_OnRelease_1, false ) );
            
        for( uint i = 0; i < 16; i++ )
            OUTPUT_VOLUME_DOWN[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( OUTPUT_VOLUME_DOWN_OnPush_2, false ) );
            
        for( uint i = 0; i < 16; i++ )
            OUTPUT_VOLUME_DOWN[i+1].OnDigitalRelease.Add( new InputChangeHandlerWrapper( OUTPUT_VOLUME_DOWN_OnRelease_3, false ) );
            
        for( uint i = 0; i < 16; i++ )
            MUTE_OUTPUT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( MUTE_OUTPUT_OnPush_4, false ) );
        
        for( uint i = 0; i < 16; i++ )
            SET_OUTPUT_VOLUME[i+1].OnAnalogChange.Add( new InputChangeHandlerWrapper( SET_OUTPUT_VOLUME_OnChange_7, false ) );
            
        // The status handler drives login, the receive handler drives parsing, and connect and
        // disconnect only trace.
        CLIENT.OnSocketConnect.Add( new SocketHandlerWrapper( CLIENT_OnSocketConnect_8, false ) );
        CLIENT.OnSocketDisconnect.Add( new SocketHandlerWrapper( CLIENT_OnSocketDisconnect_9, false ) );
        CLIENT.OnSocketReceive.Add( new SocketHandlerWrapper( CLIENT_OnSocketReceive_10, false ) );
        CLIENT.OnSocketStatus.Add( new SocketHandlerWrapper( CLIENT_OnSocketStatus_11, false ) );
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// Nothing is set up here.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding to the base module.
    /// </summary>
    public UserModuleClass_EPISODE_EA_RSP_V1_1 ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// Returns 1 for null and 0 otherwise, an int in place of a bool.
    /// </summary>
    public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
    
    /// <summary>
    /// Exposes CEvent operations with int results, 1 for true and 0 for false.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__ () {}
        public void Close() { base.Close(); }
        public int Reset() { return base.Reset() ? 1 : 0; }
        public int Set() { return base.Set() ? 1 : 0; }
        public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    
    /// <summary>
    /// The same int-returning wrapper for CMutex, where a successful wait gives 1.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__ () {}
        public void Close() { base.Close(); }
        public void ReleaseMutex() { base.ReleaseMutex(); }
        public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
    }
}

}
