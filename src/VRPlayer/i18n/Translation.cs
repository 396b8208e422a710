/*
 * Maps a fixed set of uppercase text keys to user-facing strings in six languages and returns the
 * one that matches the current locale. Six private static dictionaries, one per language, are
 * filled by collection initializers. Nothing in this class changes them after that. GetLanguage
 * asks LocaleLuaguageUtils a chain of yes/no locale questions on every call, picks one table and
 * indexes it with the caller's key. The tables are the only shared state, the chosen language is
 * never cached, and callers need no call order beyond passing a key that exists in the chosen
 * table.
 */
using System.Collections.Generic;
using VRPlayer.Utils;


namespace VRPlayer.i18n
{
    /// <summary>
    /// Has no instance members, so all access goes through the static GetLanguage. Every table is a
    /// static field initializer, so the runtime builds all six dictionaries together in the type
    /// initializer on first use of the class, not one at a time when a language is chosen. If any
    /// initializer throws, for example on a repeated key, the type initializer fails. Every later
    /// use of the class then throws TypeInitializationException instead of returning text.
    /// </summary>
    public class Translation
    {
        /// <summary>
        /// Simplified Chinese table, used whenever the isCN check returns true, whatever the other
        /// checks would say. The collection initializer calls Add for each pair, so a key written
        /// twice in this block throws ArgumentException while the class initializes. Keys use the
        /// default case-sensitive comparer, so "loading" does not find "LOADING". A key added here
        /// must also be added to the other five tables. GetLanguage indexes only the table chosen
        /// for the locale and never falls back to another one, so a key missing there throws.
        /// </summary>
        private static Dictionary<string, string> Chinese = new Dictionary<string, string>() {

                {"LOAD_FAILED","加载失败，请检查网络后重试" },
                {"AUDIO_TRACK_LOAD_SUCCESS", "音轨切换成功" },
                {"SUBTITLE_LOAD_SUCCESS", "字幕加载成功" },
                {"SUBTITLES", "字幕" },
                {"SUBTITLE_TITLE", "请选择字幕" },
                {"TRACKS", "音轨" },
                {"TRACK_TITLE", "请选择音轨" },
                {"RECENTER_HINT", "请调整到你认为舒适的位置" },
                {"DIALOG_TITLE", "接收到视频地址" },
                {"DIALOG_CONTENT", "" },
                {"DIALOG_OK", "立即播放" },
                {"DIALOG_CANCEL", "忽略" },

                {"DEFINITION", "原画" },
                {"DEFINITION_LD", "极速" },
                {"DEFINITION_SD", "低清" },
                {"DEFINITION_HD", "标清" },
                {"DEFINITION_FHD", "超清" },
                {"DEFINITION_4K", "4K" },
                {"LOADING", "玩命加载中..." },
                {"CATEGORY_ALL", "本地视频" },
                {"CATEGORY_CAMERA", "精选示例" },
                {"CATEGORY_AIR_PLAY", "AIR PLAY" },
                {"EMPTY_LOCAL_VIDEO", "抱歉, 没有在您的设备上找到视频!" },
                {"EMPTY_FEATURED_VIDEO", "抱歉, 没有找到精选视频!" },
                {"AIRPLAY_EMPTY_VIDEO", "抱歉, 没有在您的AirPlay上找到视频!" },
                {"ROOT_FOLDER_TITLE", "根目录"},
                {"AIR_PLAY_NOTICE_LINE1", "未发现可连接的电脑设备，请确保："},
                {"AIR_PLAY_NOTICE_LINE2", "1.电脑客户端下载：pc-client.example."},
                {"AIR_PLAY_NOTICE_LINE3", "2.电脑与手机连接在同一个Wi-Fi."},
                {"AIR_PLAY_NOTICE_LINE4", "播放链接或电脑下载的视频"},

                {"SEARCH_PROGRESS", "搜索进度:"},
                {"SEARCH", "搜索"},
                {"FOUNDING", "这里是你电脑中的视频."},
                {"PHONE_IP_ADDRESS", "您的IP地址是:"},
                {"AIR_PLAY_DISCOVERED_DEVICE", "找到{0}{1}个设备"},
                {"AIR_PLAY_DISCOVERED_DEVICE_PLURAL", ""},
                {"AIR_PLAY_CONNECT", "连接"},
                {"AIR_PLAY_CONNECT_FAILED", "连接失败"},
                {"AIR_PLAY_PLEASE_SELECT", "请选择设备"},
                {"AIR_PLAY_DEVICE_SELECTED", "已选择设备,请点击连接按钮" },
                {"AIR_PLAY_SEARCHING_FOR_DEVICES", "正在发现设备" },
                {"GALLERY", "返回"},
                {"NO_SUBTITLE", "没有找到字幕文件." },
                {"NO_SUBTITLE_DESCRIPTION", "请添加字幕文件到与视频文件相同的文件夹内." },

                { "NUX_CHANGE_BROWSE_STYLE", "点击这里切换为文件夹浏览模式." },
                { "NUX_LOOK_AROUND", "利用您的视线来浏览视频列表." },
                { "NUX_CONTROLLER_BROWSE", "利用手柄滑动来浏览视频列表." },
                { "NUX_CONTROLLER_RESET", "双击Home键进行重定位." },
                { "NUX_ZOOM_SCREEN", "上下滑动可以调节屏幕距离." },
                { "NUX_FAST_FORWARD", "左右滑动可以快进快退." },
                { "NUX_REPOSITION", "观看周围来重置视角." },

                { "SETTING_LOCK", "锁定模式" },
                { "SETTING_EXIT_LOCK_MODE", "继续低头退出锁定模式" },

                { "NOVICE_SETUP_1_HINT", "光标对准按钮，进入下一步" },
                { "NOVICE_SETUP_1_HINT_TO_PLAY", "第一次进入VR模式，是否进入新手指南？完成指南后将继续播放您的视频" },
                { "NOVICE_SETUP_1_BUTTON_HINT", "好的" },
                { "NOVICE_SETUP_2_HINT", "选中播放按钮播放视频" },
                { "NOVICE_SETUP_3_HINT", "菜单按钮在下方，选中即可换出控制面板" },
                { "NOVICE_SETUP_4_HINT", "选择切换按钮，切换到正确的播放模式"},
                { "NOVICE_SETUP_5_HINT", "选中左右格式按钮" },
                { "NOVICE_SETUP_6_HINT", "指南针在下方，选中即可重新定位" },
                { "NOVICE_SETUP_6_HINT_2", "移动到空白区，即可重新定位" },
                { "NOVICE_SETUP_7_HINT", "您还可以在VR模式下观看任意网站的在线视频和电脑下载的视频哦" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_MAIN", "知道了，回主界面" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_PLAY", "知道了，继续播放我的视频" },
                { "NOVICE_SKIP", "跳过" },
                { "SETTING_HELP", "新手帮助" },
                
                { "PERMISSION_REQUEST","噜咖VR播放器需要您授权才能读取手机状态并访问设备上的媒体文件，点击下一步开始授权。"},
                { "PERMISSION_INIT_ERROR","权限请求初始化失败."},
                { "PERMISSION_READ_EXTERNAL_STORAGE","继续使用噜咖播放器需要您授权访问设备中的视频文件，请点击按钮."},
                { "PERMISSION_READ_PHONE_STATE","继续使用噜咖播放器需要您授权访问设备设备状态，以便更好的优化App，请点击按钮."},
                { "PERMISSION_READ_EXTERNAL_STORAGE_DENIED","由于未获得读取视频文件权限，噜咖播放器暂时无法使用。"},
                { "PERMISSION_READ_PHONE_STATE_DENIED","由于未获得读取手机状态权限，噜咖播放器暂时无法使用。"},
                { "PERMISSION_NEXT","下一步"},

        };
        /// <summary>
        /// English table, used as the fallback whenever none of the five locale checks returns
        /// true. Some values are composite-format templates, not final text.
        /// AIR_PLAY_DISCOVERED_DEVICE holds {0} and {1}, and GetLanguage returns it with the braces
        /// intact, so formatting is left to the caller. For example, string.Format on this template
        /// with 3 and this table's AIR_PLAY_DISCOVERED_DEVICE_PLURAL value "s" yields "Discovered 3
        /// devices successfully!". NOVICE_SETUP_3_HINT contains an escaped \n, so the returned
        /// string carries a real line break that a multi-line text display will show.
        /// </summary>
        private static Dictionary<string, string> English = new Dictionary<string, string>() {

               {"LOAD_FAILED", "Loading failed, please check network and try again" },
               {"AUDIO_TRACK_LOAD_SUCCESS", "Switch successfully" },
               {"SUBTITLE_LOAD_SUCCESS", "Subtitle loaded successfully" },
               {"SUBTITLES", "Subtitles" },
               {"TRACKS", "Tracks" },
               {"SUBTITLE_TITLE", "Please select subtitle" },
               {"TRACK_TITLE", "Please select track" },

               {"RECENTER_HINT", "Please adjust to do you think comfortable position" },
               {"DIALOG_TITLE", "Receive Video Url" },
               {"DIALOG_CONTENT", "" },
               {"DIALOG_OK", "Play" },
               {"DIALOG_CANCEL", "Ignore" },

                { "DEFINITION", "ORIGINAL" },
                { "DEFINITION_LD", "LD" },
                { "DEFINITION_SD", "SD" },
                { "DEFINITION_HD", "HD" },
                { "DEFINITION_FHD", "FHD" },
                { "DEFINITION_4K", "4K" },
               {"LOADING", "Loading..." },
               {"CATEGORY_ALL", "LOCAL" },
               {"CATEGORY_CAMERA", "SAMPLES" },
               {"CATEGORY_AIR_PLAY", "AIR PLAY" },
               {"EMPTY_LOCAL_VIDEO", "Oops, we couldn't find videos on your device." },
               {"EMPTY_FEATURED_VIDEO", "Oops, we couldn't find videos on featured list." },
               {"AIRPLAY_EMPTY_VIDEO", "Oops, we couldn't find videos on your AirPlay." },
               {"ROOT_FOLDER_TITLE", "Root Folder"},

               {"AIR_PLAY_NOTICE_LINE1", "No connectable computer equipment was found, please make sure that:"},
               {"AIR_PLAY_NOTICE_LINE2", "1.PC client download: desktop-client.example."},
               {"AIR_PLAY_NOTICE_LINE3", "2.Computer and Mobile phone are connected to the same Wi-Fi."},
               {"AIR_PLAY_NOTICE_LINE4", "Play URL or video on your PC"},
               {"SEARCH_PROGRESS", "Search Progress:"},
               {"SEARCH", "Search"},
               {"FOUNDING", "Here is the video on your computer."},
               {"PHONE_IP_ADDRESS", "Your IP Address :"},
               {"AIR_PLAY_DISCOVERED_DEVICE", "Discovered {0} device{1} successfully!"},
               {"AIR_PLAY_DISCOVERED_DEVICE_PLURAL", "s"},
               {"AIR_PLAY_CONNECT", "connect"},
               {"AIR_PLAY_CONNECT_FAILED", "Failed to connect"},
               {"AIR_PLAY_PLEASE_SELECT", "Please select a device"},
               {"AIR_PLAY_DEVICE_SELECTED", "Device selected, please click connection button."},
               {"AIR_PLAY_SEARCHING_FOR_DEVICES", "Finding for devices"},
               {"GALLERY", "Gallery"},
               {"NO_SUBTITLE", "No Subtitle Found." },
               {"NO_SUBTITLE_DESCRIPTION", "Please add subtitle file to the same folder with video." },

               { "NUX_CHANGE_BROWSE_STYLE", "Click here to switch to folder browsing mode." },
               { "NUX_LOOK_AROUND", "Look around to control your video list." },
               { "NUX_CONTROLLER_BROWSE", "Use device controller to browse videos." },
               { "NUX_CONTROLLER_RESET", "Reset controller orientation by double click home button." },
               { "NUX_ZOOM_SCREEN", "Swipe up/down to zoom in/out screen." },
               { "NUX_FAST_FORWARD", "Swipe left/right to fast forward/rewind." },
               { "NUX_REPOSITION", "Look around to re-position." },

               { "SETTING_LOCK", "Lock mode" },
               { "SETTING_EXIT_LOCK_MODE", "Continue bow to exit Lock mode" },

                { "NOVICE_SETUP_1_HINT", "Cursor alignment button, go to the next step" },
                { "NOVICE_SETUP_1_HINT_TO_PLAY", "First time into VR mode, whether to see New User Tutorial? It will continue to play your video after Guide" },
                { "NOVICE_SETUP_1_BUTTON_HINT", "OK" },
                { "NOVICE_SETUP_2_HINT", "Select the Play button to play this video" },
                { "NOVICE_SETUP_3_HINT", "Menu button in the bottom\nselect the swap out of the control panel" },
                { "NOVICE_SETUP_4_HINT", "Select the toggle button to switch to the correct playback mode" },
                { "NOVICE_SETUP_5_HINT", "Select the Left and Right format buttons" },
                { "NOVICE_SETUP_6_HINT", "Compass below, select to reset view" },
                { "NOVICE_SETUP_6_HINT_2", "Move to a blank area to reposition" },
                { "NOVICE_SETUP_7_HINT", "You can also watch any website online video in VR mode and computer download video" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_MAIN", "Got it, back to HOME page" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_PLAY", "Got it, continue to play my video" },
                { "NOVICE_SKIP", "Skip" },
                { "SETTING_HELP", "Help" },
                
                {"PERMISSION_REQUEST", "Moon VR Player needs you to authorize the permission to read the phone status and access the media file on the device."},
                {"PERMISSION_INIT_ERROR", "Permission requester cannot be initialized."},
                {"PERMISSION_READ_EXTERNAL_STORAGE", "Moon VR Player needs you to authorize the permission to access the media on this files on the device."},
                {"PERMISSION_READ_PHONE_STATE", "Moon VR Player needs you to authorize the permission to read the phone status on the device."},
                {"PERMISSION_READ_EXTERNAL_STORAGE_DENIED", "Moon VR Player is not available, because you kave denied access to the media on this device."},
                {"PERMISSION_READ_PHONE_STATE_DENIED", "Moon VR Player is not available, because you kave denied access to the phone status."},
                {"PERMISSION_NEXT", "Next"},
            };
        /// <summary>
        /// Japanese table, chosen when isCN is false and isJA is true. Its
        /// AIR_PLAY_DISCOVERED_DEVICE template puts {0}{1} at the start, before the counting
        /// phrase. The placeholder numbers, not their place in the sentence, decide which argument
        /// goes where, so each table can order its words freely while callers pass the same
        /// arguments. NOVICE_SETUP_3_HINT and NOVICE_SETUP_7_HINT embed \n line breaks. The
        /// PERMISSION_* entries at the end hold the same English text as the English table, so
        /// users in this locale see those messages in English.
        /// </summary>
        private static Dictionary<string, string> Japanese = new Dictionary<string, string>() {

            {"LOAD_FAILED", "ロードは失敗し。ネットワークを確認してもう一度お試しください" },
               {"AUDIO_TRACK_LOAD_SUCCESS", "スイッチに成功" },
               {"SUBTITLE_LOAD_SUCCESS", "字幕は正常にロードされ" },
               {"SUBTITLES", "字幕" },
               {"SUBTITLE_TITLE", "字幕を選択してください" },
               {"TRACKS", "トラック" },
               {"TRACK_TITLE", "トラックを選択してください" },

               {"RECENTER_HINT", "あなたの好きな位置に調整してください" },
               {"DIALOG_TITLE", "ビデオを受信するアドレス" },
               {"DIALOG_CONTENT", "" },
               {"DIALOG_OK", "再生" },
               {"DIALOG_CANCEL", "無視" },

                { "DEFINITION", "原画" },
                { "DEFINITION_LD", "急速" },
                { "DEFINITION_SD", "低画質" },
                { "DEFINITION_HD", "標準画質" },
                { "DEFINITION_FHD", "ハイビジョン" },
                { "DEFINITION_4K", "4K" },
               {"LOADING", "必死に読み込み中..." },
               {"CATEGORY_ALL", "ローカルビデオ" },
               {"CATEGORY_CAMERA", "選り抜きの例示" },
               {"CATEGORY_AIR_PLAY", "AIR PLAY" },
               {"EMPTY_LOCAL_VIDEO", "すみません、あなたの設備にビデオを見つけません!" },
               {"EMPTY_FEATURED_VIDEO", "すみません、選り抜きのビデオを見つけません!" },
               {"AIRPLAY_EMPTY_VIDEO", "すみません、あなたのAirPlayでビデオを見つけません!" },
               {"ROOT_FOLDER_TITLE", "ルートディレクトリ"},

               {"AIR_PLAY_NOTICE_LINE1", "接続可能のコンピュータ機器を見つけません、確認してください:"},
               {"AIR_PLAY_NOTICE_LINE2", "1.PCのダウンロード: desktop-client.example"},
               {"AIR_PLAY_NOTICE_LINE3", "2.コンピュータと携帯は同じWi-Fiにつながります"},
               {"AIR_PLAY_NOTICE_LINE4", "リンクやコンピュータでダウンロードしたビデオを再生します"},
               {"SEARCH_PROGRESS", "検索進度:"},
               {"SEARCH", "検索"},
               {"FOUNDING", "ここはあなたのコンピュータの中のビデオです"},
               {"PHONE_IP_ADDRESS", "あなたのIPアドレスは:"},
               {"AIR_PLAY_DISCOVERED_DEVICE", "{0}{1}個の設備を見つけます"},
               {"AIR_PLAY_DISCOVERED_DEVICE_PLURAL", ""},
               {"AIR_PLAY_CONNECT", "つながります"},
               {"AIR_PLAY_CONNECT_FAILED", "つながりに失敗します"},
               {"AIR_PLAY_PLEASE_SELECT", "設備を選択してください"},
               {"AIR_PLAY_DEVICE_SELECTED", "設備を選択しました。接続ボタンをクリックしてください" },
               {"AIR_PLAY_SEARCHING_FOR_DEVICES", "設備を発見しています" },
               {"GALLERY", "戻ります"},
               {"NO_SUBTITLE", "字幕ファイルが見つかりません" },
               {"NO_SUBTITLE_DESCRIPTION", "字幕ファイルをビデオファイルと同じなフォルダの内に入れてください" },

               { "NUX_CHANGE_BROWSE_STYLE", "ここをクリックして、フォルダブラウズモードに切り替えます" },
               { "NUX_LOOK_AROUND", "あなたの視線を使って、ビデオリストをブラウズします" },
               { "NUX_CONTROLLER_BROWSE", "ハンドル滑りを通して、ビデオリストをブラウズします" },
               { "NUX_CONTROLLER_RESET", "Homeボタンをダブルクリックして、再び位置決めをします" },
               { "NUX_ZOOM_SCREEN", "上下に滑って、スクリーンの距離が調整できます" },
               { "NUX_FAST_FORWARD", "左右に滑って、進度を調整できます" },
               { "NUX_REPOSITION", "周りを見て、視角をリセットします" },

               { "SETTING_LOCK", "ロックモード" },
               { "SETTING_EXIT_LOCK_MODE", "終了モードをロックダウンダウン続けます" },

                { "NOVICE_SETUP_1_HINT", "次のステップを入力するには、カーソルボタンの位置を合わせます" },
                { "NOVICE_SETUP_1_HINT_TO_PLAY", "初心者ガイドを見るかどうか、VRモードに初めて？ ガイドの後であなたのビデオを引き続き再生します" },
                { "NOVICE_SETUP_1_BUTTON_HINT", "グッド" },
                { "NOVICE_SETUP_2_HINT", "動画を再生するには再生ボタンを選択します" },
                { "NOVICE_SETUP_3_HINT", "メニューの下にあるボタンやコントロールパネル\nを選択スワップアウトすることができます" },
                { "NOVICE_SETUP_4_HINT", "正しい再生モードに切り替えるにはトグルボタンを選択します" },
                { "NOVICE_SETUP_5_HINT", "左右のフォーマット]ボタンを選択します" },
                { "NOVICE_SETUP_6_HINT", "下部のコンパス、再配置するために選択" },
                { "NOVICE_SETUP_6_HINT_2", "再配置するために空白の領域に移動します" },
                { "NOVICE_SETUP_7_HINT", "また、オハイオ州のVRモードで任意のサイトで動画をダウンロードするには\nオンラインビデオやコンピュータを見ることができます"},
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_MAIN", "あなたが戻ってメインインターフェイスに、知っています" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_PLAY", "私が知っている、と私のビデオを再生し続けます" },
                { "NOVICE_SKIP", "スキップ" },
                { "SETTING_HELP", "助けて" },
                
                {"PERMISSION_REQUEST", "Moon VR Player needs you to authorize the permission to read the phone status and access the media file on the device."},
                {"PERMISSION_INIT_ERROR", "Permission requester cannot be initialized."},
                {"PERMISSION_READ_EXTERNAL_STORAGE", "Moon VR Player needs you to authorize the permission to access the media on this files on the device."},
                {"PERMISSION_READ_PHONE_STATE", "Moon VR Player needs you to authorize the permission to read the phone status on the device."},
                {"PERMISSION_READ_EXTERNAL_STORAGE_DENIED", "Moon VR Player is not available, because you kave denied access to the media on this device."},
                {"PERMISSION_READ_PHONE_STATE_DENIED", "Moon VR Player is not available, because you kave denied access to the phone status."},
                {"PERMISSION_NEXT", "Next"},
            };
        /// <summary>
        /// Korean table, chosen only when isCN and isJA are both false and isKO is true, because
        /// the chain stops at the first true check. Its AIR_PLAY_DISCOVERED_DEVICE template places
        /// {0}{1} right after its noun. Any caller formatting this key must supply at least two
        /// arguments, because string.Format throws FormatException when a placeholder index has no
        /// matching argument. Like the Japanese, French and German tables, it ends with
        /// PERMISSION_* values written in English, copied entry for entry from the English table.
        /// </summary>
        private static Dictionary<string, string> Korean = new Dictionary<string, string>() {

            {"LOAD_FAILED", "로드 실패. 네트워크를 확인한 후 다시 시도하십시오" },
               {"AUDIO_TRACK_LOAD_SUCCESS", "성공적으로 전환" },
               {"SUBTITLE_LOAD_SUCCESS", "자막로드 완료" },
               {"SUBTITLES", "자막" },
               {"SUBTITLE_TITLE", "자막을 선택하세요" },
               {"TRACKS", "사운드 트랙" },
               {"TRACK_TITLE", "사운드 트랙을 선택하세요" },

               {"RECENTER_HINT", "네가 보기에는 편안한 자리로 조정하세요" },
               {"DIALOG_TITLE", "동영상 주소를 받았어요" },
               {"DIALOG_CONTENT", "" },
               {"DIALOG_OK", "즉시 방송" },
               {"DIALOG_CANCEL", "생략" },

                { "DEFINITION", "원화" },
                { "DEFINITION_LD", "급속" },
                { "DEFINITION_SD", "저화질" },
                { "DEFINITION_HD", "표준 화질" },
                { "DEFINITION_FHD", "고화질" },
                { "DEFINITION_4K", "4K" },
               {"LOADING", "열심히 로딩 중..." },
               {"CATEGORY_ALL", "본지 동영상" },
               {"CATEGORY_CAMERA", "정선 범례" },
               {"CATEGORY_AIR_PLAY", "AIR PLAY" },
               {"EMPTY_LOCAL_VIDEO", "미안합니다, 당신의 장치에 동영상을 찾지 못합니다!" },
               {"EMPTY_FEATURED_VIDEO", "미안합니다, 정선 동영상을 찾지 못합니다!" },
               {"AIRPLAY_EMPTY_VIDEO", "미안합니다, 당신의AirPlay에 동영상을 찾지 못합니다!" },
               {"ROOT_FOLDER_TITLE", "루트 디렉트리"},

               {"AIR_PLAY_NOTICE_LINE1", "접속 가능한 컴퓨터 설비를 발견되지 않고 확보하세요："},
               {"AIR_PLAY_NOTICE_LINE2", "1.PC 클라이언트 다운로드: desktop-client.example"},
               {"AIR_PLAY_NOTICE_LINE3", "2.컴퓨터와 휴대폰은 같은Wi-Fi를 연결됩니다"},
               {"AIR_PLAY_NOTICE_LINE4", "혹은 컴퓨터 다운로드한 동영상을 방송합니다"},
               {"SEARCH_PROGRESS", "검색 진도:"},
               {"SEARCH", "검색"},
               {"FOUNDING", "이것은 네 컴퓨터중의 동영상입니다"},
               {"PHONE_IP_ADDRESS", "당신의 IP 주소:"},
               {"AIR_PLAY_DISCOVERED_DEVICE", "설비{0}{1}개를 찾았습니다"},
               {"AIR_PLAY_DISCOVERED_DEVICE_PLURAL", ""},
               {"AIR_PLAY_CONNECT", "연결"},
               {"AIR_PLAY_CONNECT_FAILED", "연결 실패"},
               {"AIR_PLAY_PLEASE_SELECT", "설비를 선택하세요"},
               {"AIR_PLAY_DEVICE_SELECTED", "설비를 이미 선택하고 연결 버튼을 클릭해 주세요" },
               {"AIR_PLAY_SEARCHING_FOR_DEVICES", "설비를 발견하고 있습니다" },
               {"GALLERY", "리턴"},
               {"NO_SUBTITLE", "자목 서류를 찾지 못합니다" },
               {"NO_SUBTITLE_DESCRIPTION", "자목 서류를 동영상 서류와 같은 폴더에 첨가해 주세요" },

               { "NUX_CHANGE_BROWSE_STYLE", "여기에 클릭하고 폴더 브라우즈 모식으로 바꿔요" },
               { "NUX_LOOK_AROUND", "당신의 시선으로 동영상 리스트 일람합니다" },
               { "NUX_CONTROLLER_BROWSE", "핸들 미끄럼을 통해서 동영상 리스트 일람합니다" },
               { "NUX_CONTROLLER_RESET", "Home버튼을 더블 클릭 하고 재배치를 합니다."},
               { "NUX_ZOOM_SCREEN", "상하 움직이면 스크린 거리를 조절할 수 있습니다" },
               { "NUX_FAST_FORWARD", "좌와 움직이면 빨리감기 되감기 할 수 있습니다" },
               { "NUX_REPOSITION", "주위를 관람하고 시각을 재설정" },

               { "SETTING_LOCK", "잠금 모드" },
               { "SETTING_EXIT_LOCK_MODE", "모드를 종료 한 잠 그려면 아래로 계속" },

                { "NOVICE_SETUP_1_HINT", "다음 단계를 입력 커서 버튼을 맞 춥니 다" },
                { "NOVICE_SETUP_1_HINT_TO_PLAY", "초보자 가이드를 참조할지 여부를 VR 모드로 처음? 이 가이드 후 동영상을 계속 재생됩니다" },
                { "NOVICE_SETUP_1_BUTTON_HINT", "좋은" },
                { "NOVICE_SETUP_2_HINT", "비디오를 재생하는 재생 버튼을 선택합니다" },
                { "NOVICE_SETUP_3_HINT", "아래 메뉴 버튼 제어판으로 교체 할 수있다 선택" },
                { "NOVICE_SETUP_4_HINT", "올바른 재생 모드로 전환 토글 버튼을 선택합니다" },
                { "NOVICE_SETUP_5_HINT", "왼쪽과 오른쪽에있는 서식 버튼을 선택합니다" },
                { "NOVICE_SETUP_6_HINT", "하단의 나침반, 위치를 변경하려면 선택" },
                { "NOVICE_SETUP_6_HINT_2", "재배치 빈 영역으로 이동" },
                { "NOVICE_SETUP_7_HINT", "또한 오 VR 모드에서 모든 사이트에서 동영상을 다운로드하는 온라인 비디오 및 컴퓨터를 볼 수 있습니다" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_MAIN", "당신은 다시 메인 인터페이스에, 알고" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_PLAY", "나도 알아, 내 동영상을 계속 재생" },
                { "NOVICE_SKIP", "건너 뛰기" },
                { "SETTING_HELP", "도움" },
                
                {"PERMISSION_REQUEST", "Moon VR Player needs you to authorize the permission to read the phone status and access the media file on the device."},
                {"PERMISSION_INIT_ERROR", "Permission requester cannot be initialized."},
                {"PERMISSION_READ_EXTERNAL_STORAGE", "Moon VR Player needs you to authorize the permission to access the media on this files on the device."},
                {"PERMISSION_READ_PHONE_STATE", "Moon VR Player needs you to authorize the permission to read the phone status on the device."},
                {"PERMISSION_READ_EXTERNAL_STORAGE_DENIED", "Moon VR Player is not available, because you kave denied access to the media on this device."},
                {"PERMISSION_READ_PHONE_STATE_DENIED", "Moon VR Player is not available, because you kave denied access to the phone status."},
                {"PERMISSION_NEXT", "Next"},
            };
        /// <summary>
        /// French table, reached when isFR is true and the three earlier checks are false. Values
        /// contain apostrophes and accented letters. Inside a regular C# string literal only double
        /// quotes and backslashes need escaping, so text such as "s'il vous plaît" is stored
        /// exactly as written. Its AIR_PLAY_DISCOVERED_DEVICE template has no spaces around {0}{1},
        /// so any spacing in the rendered sentence must come from the values the caller
        /// substitutes. The method does not add or trim whitespace.
        /// </summary>
        private static Dictionary<string, string> French = new Dictionary<string, string>() {

            {"LOAD_FAILED", "Le chargement a échoué. Vérifiez le réseau et réessayez" },
               {"AUDIO_TRACK_LOAD_SUCCESS", "Changement réussi" },
               {"SUBTITLE_LOAD_SUCCESS", "Sous-titre chargé avec succès" },
               {"SUBTITLES", "Sous-titre" },
               {"SUBTITLE_TITLE", "Sélectionnez le sous-titre s'il vous plaît" },
               {"TRACKS", "Piste sonore" },
               {"TRACK_TITLE", "Sélectionnez la piste sonore s'il vous plaît" },

               {"RECENTER_HINT", "Ajustez à une position confortable s'il vous plaît" },
               {"DIALOG_TITLE", "Réception de l'adresse de la vidéo" },
               {"DIALOG_CONTENT", "" },
               {"DIALOG_OK", "Jouer" },
               {"DIALOG_CANCEL", "Ignorer" },

                { "DEFINITION", "Tableau authentique" },
                { "DEFINITION_LD", "Super vitesse" },
                { "DEFINITION_SD", "Basse définition" },
                { "DEFINITION_HD", "Définition standard" },
                { "DEFINITION_FHD", "Super définition" },
                { "DEFINITION_4K", "4K" },
               {"LOADING", "Chargement..." },
               {"CATEGORY_ALL", "Vidéo Locale" },
               {"CATEGORY_CAMERA", "Exemple Sélectionné" },
               {"CATEGORY_AIR_PLAY", "AIR PLAY" },
               {"EMPTY_LOCAL_VIDEO", "Désolé, aucune vidéo trouvée sur votre appareil!!" },
               {"EMPTY_FEATURED_VIDEO", "Désolé, non vidéo sélectionnée trouvée sur votre appareil!!" },
               {"AIRPLAY_EMPTY_VIDEO", "Désolé, non vidéo trouvée sur votre Air Play!" },
               {"ROOT_FOLDER_TITLE", "Répertoire racine"},

               {"AIR_PLAY_NOTICE_LINE1", "Aucun équipement informatique ne peut être connecté, assurez-vous que:"},
               {"AIR_PLAY_NOTICE_LINE2", "1.télécharger PC client: desktop-client.example"},
               {"AIR_PLAY_NOTICE_LINE3", "2.L'ordinateur et le téléphone mobile sont connectés à un même Wi-Fi"},
               {"AIR_PLAY_NOTICE_LINE4", "Lien de lecture ou vidéo de téléchargement de l'ordinateur"},
               {"SEARCH_PROGRESS", "Processus de recherche:"},
               {"SEARCH", "Recherche"},
               {"FOUNDING", "Ici, ce sont les vidéo dans votre ordinateur"},
               {"PHONE_IP_ADDRESS", "Votre adresse IP est:"},
               {"AIR_PLAY_DISCOVERED_DEVICE", "Trouvé{0}{1}appareil(s)"},
               {"AIR_PLAY_DISCOVERED_DEVICE_PLURAL", ""},
               {"AIR_PLAY_CONNECT", "Connexion"},
               {"AIR_PLAY_CONNECT_FAILED", "Échec de la connexion"},
               {"AIR_PLAY_PLEASE_SELECT", "Sélectionnez l'appareil s'il vous plaît"},
               {"AIR_PLAY_DEVICE_SELECTED", "Déjà sélectionné l'appareil, cliquez sur le bouton de connexion s'il vous plaît" },
               {"AIR_PLAY_SEARCHING_FOR_DEVICES", "En train de trouver l'appareil" },
               {"GALLERY", "Retour"},
               {"NO_SUBTITLE", "Sans trouver le fichier des sous-titres" },
               {"NO_SUBTITLE_DESCRIPTION", "Ajoutez le fichier de sous-titre dans le dossier du fichier des vidéos s'il vous plaît" },

               { "NUX_CHANGE_BROWSE_STYLE", "Cliquez ici pour passer au mode de navigation du dossier" },
               { "NUX_LOOK_AROUND", "Utilisez votre vision pour parcourir la liste de vidéos" },
               { "NUX_CONTROLLER_BROWSE", "Utilisez la poignée pour glisser et parcourir la liste de vidéos" },
               { "NUX_CONTROLLER_RESET", "Double cliquez sur la touche Home pour faire la nouvelle localisation" },
               { "NUX_ZOOM_SCREEN", "Glisser vers le haut et le bas permet d'ajuster la distance de l'écran" },
               { "NUX_FAST_FORWARD", "Glisser vers le gauche et la droite pour avancer et reculer rapidement" },
               { "NUX_REPOSITION", "Observer les entours pour réinitialiser la perspective" },

               { "SETTING_LOCK", "Mode de verrouillage" },
               { "SETTING_EXIT_LOCK_MODE", "Continuer vers le bas quitte le mode de verrouillage" },

                { "NOVICE_SETUP_1_HINT", "Aligner le bouton du curseur pour entrer dans l'étape suivante" },
                { "NOVICE_SETUP_1_HINT_TO_PLAY", "Première fois en mode VR, si vous voyez Guide novice? Il continuera à lire votre vidéo après Guide" },
                { "NOVICE_SETUP_1_BUTTON_HINT", "Bon" },
                { "NOVICE_SETUP_2_HINT", "Sélectionnez le bouton de lecture pour lire la video" },
                { "NOVICE_SETUP_3_HINT", "Bouton Menu ci-dessous et sélectionnez Panneau de configuration peut être échangé" },
                { "NOVICE_SETUP_4_HINT", "Sélectionnez le bouton à bascule pour passer au mode de lecture correcte" },
                { "NOVICE_SETUP_5_HINT", "Sélectionnez le bouton Format à gauche et à droite" },
                { "NOVICE_SETUP_6_HINT", "Compass au bas, sélectionnez pour repositionner" },
                { "NOVICE_SETUP_6_HINT_2", "Déplacer vers zone vide pour repositionner" },
                { "NOVICE_SETUP_7_HINT", "Vous pouvez également regarder la vidéo en ligne et l'ordinateur pour télécharger la vidéo sur un site en mode VR" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_MAIN", "Vous savez, revenir à l'interface principale" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_PLAY", "Je sais, et je continue de lire ma video" },
                { "NOVICE_SKIP", "Sauter" },
                { "SETTING_HELP", "Aidez-moi" },
                
                {"PERMISSION_REQUEST", "Moon VR Player needs you to authorize the permission to read the phone status and access the media file on the device."},
                {"PERMISSION_INIT_ERROR", "Permission requester cannot be initialized."},
                {"PERMISSION_READ_EXTERNAL_STORAGE", "Moon VR Player needs you to authorize the permission to access the media on this files on the device."},
                {"PERMISSION_READ_PHONE_STATE", "Moon VR Player needs you to authorize the permission to read the phone status on the device."},
                {"PERMISSION_READ_EXTERNAL_STORAGE_DENIED", "Moon VR Player is not available, because you kave denied access to the media on this device."},
                {"PERMISSION_READ_PHONE_STATE_DENIED", "Moon VR Player is not available, because you kave denied access to the phone status."},
                {"PERMISSION_NEXT", "Next"},
            };
        /// <summary>
        /// German table, reached only when isGE is true and all four earlier checks are false.
        /// AIR_PLAY_NOTICE_LINE4 contains an escaped \r, a carriage return rather than the \n used
        /// in other tables. GetLanguage passes it through unchanged, so how it renders depends on
        /// the text component that displays it. Many values here are long single-line strings. No
        /// wrapping or length limit is applied in this class, so any layout handling happens
        /// wherever the returned text is shown.
        /// </summary>
        private static Dictionary<string, string> German = new Dictionary<string, string>() {


            {"LOAD_FAILED", "Laden gescheitert, bitte Netzwerk überprüfen und versuchen Sie es erneut" },
               {"AUDIO_TRACK_LOAD_SUCCESS", "Erfolgreich wechseln" },
               {"SUBTITLE_LOAD_SUCCESS", "Untertitel erfolgreich geladen" },
               {"SUBTITLES", "Untertitel" },
               {"SUBTITLE_TITLE", "Wählen Sie Untertitel, bitte" },
               {"TRACKS", "Track der Stimme" },
               {"TRACK_TITLE", "Wählen Sie Track der Stimme, bitte" },

               {"RECENTER_HINT", "Einstellen Sie bis die bequeme Position, bitte" },
               {"DIALOG_TITLE", "Die Adresse der Bildpunktfrequenz zu empfangen" },
               {"DIALOG_CONTENT", "" },
               {"DIALOG_OK", "Sofort zu übertragen" },
               {"DIALOG_CANCEL", "Vernachlässigen" },

                { "DEFINITION", "Ursprüngliche Malerei" },
                { "DEFINITION_LD", "Extrem Geschwindigkeit" },
                { "DEFINITION_SD", "Niedrige Klarheit" },
                { "DEFINITION_HD", "Standard Klarheit" },
                { "DEFINITION_FHD", "Super Klarheit" },
                { "DEFINITION_4K", "4K" },
               {"LOADING", "Laden..." },
               {"CATEGORY_ALL", "Lokale Video" },
               {"CATEGORY_CAMERA", "Beispiel" },
               {"CATEGORY_AIR_PLAY", "AIR PLAY" },
               {"EMPTY_LOCAL_VIDEO", "Entschuldigung. Keie Bildpunktfrequenz in Ihrer Anlage zu finden!" },
               {"EMPTY_FEATURED_VIDEO", "Entschuldigung, keine ausgewählte Bildpunktfrequenz zu finden!" },
               {"AIRPLAY_EMPTY_VIDEO", "Entschuldigung, Keie Bildpunktfrequenz in Airplay zu finden!" },
               {"ROOT_FOLDER_TITLE", "Stammverzeichnis"},

               {"AIR_PLAY_NOTICE_LINE1", "Keinen Computer zu verbinden, garantieren Sie,bitte："},
               {"AIR_PLAY_NOTICE_LINE2", "1.PC-Client herunterladen: desktop-client.example"},
               {"AIR_PLAY_NOTICE_LINE3", "2.Computer und Handy verbinden mit einem Wi-Fi"},
               {"AIR_PLAY_NOTICE_LINE4", "Linker oder die heruntergeladene Bildpunktfrequenz zu \rÜbertragen"},
               {"SEARCH_PROGRESS", "Geschwindigkeit der Durchsuchung:"},
               {"SEARCH", "Durchsuchen"},
               {"FOUNDING", "Das ist die Bildpunktfrequenz in Ihrem Computer."},
               {"PHONE_IP_ADDRESS", "Ihre IP-Adresse ist:"},
               {"AIR_PLAY_DISCOVERED_DEVICE", "{0}{1}Anlagen zu finden"},
               {"AIR_PLAY_DISCOVERED_DEVICE_PLURAL", ""},
               {"AIR_PLAY_CONNECT", "Verbinden"},
               {"AIR_PLAY_CONNECT_FAILED", "Gescheiterte Verbindung"},
               {"AIR_PLAY_PLEASE_SELECT", "Wählen Sie die Anlage, bitte"},
               {"AIR_PLAY_DEVICE_SELECTED", "Die Anlage ist gewählt, klicken Sie, mit dem Druckknopf zu verbinden."},
               {"AIR_PLAY_SEARCHING_FOR_DEVICES", "Die Anlage gerade zu finden"},
               {"GALLERY", "Zurück"},
               {"NO_SUBTITLE", "Keine Dokumente der Untertite zu finden" },
               {"NO_SUBTITLE_DESCRIPTION", "Dokumente der Untertite in diesem Aktendeckel hinzufügen, der gleich mit dem Aktendeckel der Bildpunktfrequenz" },

               { "NUX_CHANGE_BROWSE_STYLE", "Klicken Sie hier, Browsenmodell der Aktendeckeln zu wechseln." },
               { "NUX_LOOK_AROUND", "Benutzen Sie Blickrichtung, die Liste der Bildpunktfrequenz zu browsen." },
               { "NUX_CONTROLLER_BROWSE", "Gleiten Kolbe, um die Liste der Bildpunktfrequenz zu browsen." },
               { "NUX_CONTROLLER_RESET", "Doppelklicken Home-Taste, wieder positionieren." },
               { "NUX_ZOOM_SCREEN", "Gleiten nach oben und unten, dann kann es die Distanz des Schirmes einstellen." },
               { "NUX_FAST_FORWARD", "Gleiten in linker und rechter Seite, dann kann es schnell vorgehen und sich zurückziehen." },
               { "NUX_REPOSITION", "Beobachten Sie die Umgebung,  Winkel rückstellen." },

               { "SETTING_LOCK", "Lock-Modus" },
               { "SETTING_EXIT_LOCK_MODE", "Weiter unten Ausgänge Lockdown-Modus" },
               
                { "NOVICE_SETUP_1_HINT", "Richten Sie den Cursor, um den nächsten Schritt zu machen" },
                { "NOVICE_SETUP_1_HINT_TO_PLAY", "Erstmal in VR-Modus, ob zu sehen Anfänger Guide? Es wird weiterhin Ihr Video nach Guide spielen" },
                { "NOVICE_SETUP_1_BUTTON_HINT", "Gut" },
                { "NOVICE_SETUP_2_HINT", "Wählen Sie die Play-Taste Video abzuspielen" },
                { "NOVICE_SETUP_3_HINT", "Menütaste unten und Systemsteuerung auswählen können ausgelagert warden" },
                { "NOVICE_SETUP_4_HINT", "Wählen Sie den Schalter auf die korrekte Wiedergabe-Modus zu wechseln" },
                { "NOVICE_SETUP_5_HINT", "Wählen Sie das Format-Taste auf der linken und rechten" },
                { "NOVICE_SETUP_6_HINT", "Kompass am unteren Rand, wählen Sie neu zu positionieren" },
                { "NOVICE_SETUP_6_HINT_2", "Gehen Sie zu leeren Bereich neu zu positionieren" },
                { "NOVICE_SETUP_7_HINT", "Sie können auch Online-Video und Computer das Video an einer beliebigen Stelle im VR-Modus zum Download" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_MAIN", "Wissen Sie, zurück in die Haupt-Schnittstelle" },
                { "NOVICE_SETUP_7_BUTTON_HINT_TO_PLAY", "Ich weiß, und weiterhin mein Video zu spielen" },
                { "NOVICE_SKIP", "überspringen" },
                { "SETTING_HELP", "Hilfe" },
                
                {"PERMISSION_REQUEST", "Moon VR Player needs you to authorize the permission to read the phone status and access the media file on the device."},
                {"PERMISSION_INIT_ERROR", "Permission requester cannot be initialized."},
                {"PERMISSION_READ_EXTERNAL_STORAGE", "Moon VR Player needs you to authorize the permission to access the media on this files on the device."},
                {"PERMISSION_READ_PHONE_STATE", "Moon VR Player needs you to authorize the permission to read the phone status on the device."},
                {"PERMISSION_READ_EXTERNAL_STORAGE_DENIED", "Moon VR Player is not available, because you kave denied access to the media on this device."},
                {"PERMISSION_READ_PHONE_STATE_DENIED", "Moon VR Player is not available, because you kave denied access to the phone status."},
                {"PERMISSION_NEXT", "Next"},
            };

        /// <summary>
        /// Returns the string for the key source in the language picked by the locale checks. The
        /// checks run on every call in a fixed order: Chinese, Japanese, Korean, French, German.
        /// The first one that returns true decides the table, so if two could be true at once, the
        /// earlier one wins. When none is true, the English table is used. The method does no
        /// formatting, trimming or fallback between tables. The caller gets either the stored value
        /// exactly, placeholders and line breaks included, or an exception from the lookup.
        /// </summary>
        public static string GetLanguage(string source)
        {
            // The local starts as a fresh empty dictionary. The if/else chain below ends in a
            // plain else, so each path through it assigns one of the six static tables to this
            // variable before the lookup at the end runs.
            Dictionary<string, string> Language = new Dictionary<string, string>();
            // The Chinese check comes first, so it takes priority over every later language.
            // Reordering these branches changes which table wins when more than one check returns
            // true. Each branch only assigns a reference to an existing static table and copies no
            // dictionary, so the lookup below reads the shared instance built at class
            // initialization.
            if (LocaleLuaguageUtils.isCN())
            {
                // From here the lookup reads the Chinese table. For example, source "TRACKS"
                // returns "音轨".
                Language = Chinese;
            }else if (LocaleLuaguageUtils.isJA())
            {
                // Reached only after isCN returned false. The lookup now reads the Japanese table,
                // where "TRACKS" returns "トラック".
                Language = Japanese;
            }else if (LocaleLuaguageUtils.isKO())
            {
                // Reached after isCN and isJA both returned false. The Korean table answers the
                // lookup, so "SEARCH" returns "검색".
                Language = Korean;
            }else if (LocaleLuaguageUtils.isFR())
            {
                // Reached after the Chinese, Japanese and Korean checks all returned false. The
                // French table is used, so "SEARCH" returns "Recherche".
                Language = French;
            }else if (LocaleLuaguageUtils.isGE())
            {
                // Reached only when isGE is true and the four earlier checks are false. The German
                // table is used, so "GALLERY" returns "Zurück".
                Language = German;
            }else
            {
                // Fallback for every locale not matched above, including any case where all five
                // checks return false. For example, "SEARCH" returns "Search" and "LOADING"
                // returns "Loading...".
                Language = English;
            }
            // The Dictionary indexer throws KeyNotFoundException when source is not a key in the
            // chosen table, and ArgumentNullException when source is null. It does not return a
            // default value. Matching is exact and case-sensitive. In the English case,
            // "NO_SUBTITLE" gives "No Subtitle Found.", while "No_Subtitle" throws. The returned
            // string is the instance stored in the static table. Strings are immutable, so a
            // caller cannot change the table through it.
            return Language[source];
        }
    }
}
