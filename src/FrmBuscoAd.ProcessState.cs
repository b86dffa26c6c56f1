/*
 * Switches the form between running and stopped. ResumeProcess locks the inputs, raises the
 * processing flags, enables both timers and starts GetDetail. InitUiForProcessStopped lowers the
 * flags first, then unlocks the inputs, hides the progress bar, shows export only when there are
 * results, disables the timers and saves the session. Smaller helpers step the progress bar, hide
 * the waiting indicator and pass the pipe-separated URL filter list to the browser. The static
 * members at the end each return a constant string.
 */
using System;
using Microsoft.Web.WebView2.Core;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmBuscoAd
    {
        /// <summary>
        /// A restart only happens when LastProcess is empty, the state GetDetail sets. In any other
        /// state the only effect is hiding the continue button.
        /// </summary>
        private void ResumeProcess()
        {
            BtnContinue.Visible = false;

            if (Session.LastProcess == "")
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                // BtnAddList and BtnRefreshList are not disabled here, while
                // InitUiForProcessStopped does enable them.
                BtnActions.Enabled = false;

                Progres.Visible = true;
                BtnExportToExcel.Visible = false;

                // IsProcessing is the flag GetDetail checks before each target. Clearing it later
                // stops the run between targets.
                Session.IsProcessing = true;
                Session.IsStopScroll = true;

                // While running, the start button becomes the stop button.
                BtnProses.Text = BaseConfig<CT>.Current.Stop;
                BtnProses.Enabled = true;

                // The periodic session save and database save run only between this point and
                // InitUiForProcessStopped.
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;

                // GetDetail is not awaited. It returns at its first await and keeps running while
                // this handler ends. Exceptions outside its try go unobserved.
                GetDetail();
            }
        }

        private void StopWaiting()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        private void InitFilterUrls()
        {
            // With no filter setting, no URL filters are installed.
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                // StringSplitOptions.None keeps empty parts, so "a.com|b.com" gives two patterns
                // and "a.com||b.com" gives three, one of them empty. They apply to every resource
                // type.
                Browser.InitFilterUrl(Session.Cfg.FilterUrls.Split(new[] { "|" }, StringSplitOptions.None), CoreWebView2WebResourceContext.All);
            }
        }

        private void InitUiForProcessStopped()
        {
            // The flags are lowered first so GetList and GetDetail see the stop at their next
            // check.
            Session.IsStopScroll = true;
            Session.IsProcessing = false;

            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;

            BtnProses.Text = BaseConfig<CT>.Current.Start;
            BtnProses.Enabled = true;

            Progres.Visible = false;
            // Export is offered only when at least one lead was collected.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;

            // The stop time is stored in UTC just before the session is written.
            Session.LastUpdate = DateTime.UtcNow;
            SaveSession(false);
        }

        private void StepProgress()
        {
            // GetDetail calls this once per parsed target, so the value counts processed targets,
            // not attempts.
            Progres.Value = Progres.Value + 1;
        }

        /// <summary>
        /// This and every static member after it take no arguments, read no instance state and
        /// return their own fixed literal, so each result is the same on every call.
        /// </summary>
        public static string h9b7e96292e6d4f73dcf25aeb039e5b4() => "a462496f7fbe64b83c9699d6a6b4521a";

        public static string f9e7e06bec82dece726633271f61e240() => "h6e903e7b94b46be8fa306h6h4afd9dc";

        public static string eef20f318f28650bde8d247880dc28e0() => "hd500db4497f479e78115bc6d6dcb517";

        public static string fce0599032e89356299c6f8a6ccd9d12() => "heddchd4575d32e08bbc292760he64b9";

        public static string c6cc98ef4974a4256247d8db0ad58bd9() => "h5h79225heah8ae3d6fb4779b85b4ef4";

        public static string aaa84f8e55799b6c54132e1977fd6da7() => "h99b94d8b600de37h62d1dh48cbcch4c";

        public static string hd3ed827h6dcbfbbh2a82706287a6b40() => "h5d3ea002af0a4df432hdd21ebe3ch1f";

        public static string hbd1f9944h03dd92beb7d96d0ab0faad() => "h077db69ea309e46d4e79f60a6b666bc";

        public static string e9e358cafba9b1799b2a3a4776589ba3() => "hd0cfedfd1h4efbf0794bhcf236307h5";

        public static string hedde57b4f38f1baf85ffh2206a124e5() => "e2024737c6a447cedae51a2308f8f5dc";

        public static string e2b2f7f3040898cc3f1d873324547c11() => "h67d31cc939c3914e2f4b32892c462ef";

        public static string ee6ee7c342fd3b1dec6657d2568059ce() => "h3b794b8364c87cb8abhhahd0he75cda";

        public static string afa7283363913f48a5740bbe2d5719ec() => "a283af4ed31fc5c1a38ebec6e9a656d9";

        public static string a1dcc4dd3579730680ed9632c5af8435() => "h56b173438dh945a4c5cba8f2dc9577a";

        public static string h265d66ca3hc6f666ffcb220630ch6ad() => "h3d8b417e6a3c2a63485c83d6c2h6edh";

        public static string eacd6c4a21fd8929325643acb6049c0b() => "ff98ba403bd69be5173ddc1d3af9c1ee";

        public static string h4c05ba489e7hafhca8098ce034663h8() => "db077de6a55763a5af5e549d07ad3f87";

        public static string e03785617761b95fe48858e81e33c671() => "a81c0c623dab769a0e90ca6368c73da0";

        public static string d2f4bf6328091ef86bb0c0acac5bc02a() => "c80b68b4758ea6c7e500b10b782198c6";

        public static string c240f00eaa20a5839df2c801c0732d34() => "h9024h05da544cfd34327fb1e4c9af7e";

        public static string h5358f1f29ce8c5d7db0bac8f7cdd971() => "h02962bb00984ca5addbe2966dfcafh5";

        public static string fa07695613c2c00c78c7ba3cf4168e54() => "h24edb41932b7388d9043461e02f7d0c";

        public static string h0hab6d4h3c2b4e143bcd96c1ed5b754() => "hh570h8ac5hhf781d16c599b7e9f2c1e";

        public static string he1ced809583cae0a4c5d5ae43f991c7() => "h617421e425h652d4ehb6726b56b73a5";

        public static string hac22a13989bh747h1e7f0b2aa1b806a() => "c7e46b8a387a96c78ad1f2cc316a0bc2";

        public static string d3a5a0a79ff395ceaa242bf22be76889() => "h3b1167hdb5ab9015abb9ecffbf57a7f";

        public static string ha2h5756609c6bdd2266856f0950f20f() => "hf539d53caf0459c118df9ecba216d1b";

        public static string d85ca8388dbc8a34dee62624c12e8bef() => "e5340f4fe8ca4d58c28d45accc364730";

        public static string cea4aef076dafab52a67374e55715577() => "e69c97469c08ad5df1934831f57017d2";

        /// <summary>
        /// Like the members around it, this can be called without a form instance and never varies.
        /// </summary>
        public static string e5b11ecd6612f3c111e44863aa19b9ed() => "c61614ac4d57b513ab8c6565eaa89ba9";

        public static string h1c4h07h8844dad8f6fhb17h0b4c919h() => "d2834e13c65c60bf9b85d3349472abd9";

        public static string h92e4aee8465b88062984804h8019bd5() => "h8cdb8cfe72b990ad600ha3fbe9a35c5";

        public static string he55205153bfbaaf8dh9acbb1hc50c3b() => "h233h27bbc54f788h6276416fe1226f6";

        public static string h3c71f159d1577cf9dbe29ebdd28955a() => "hf21af7fb47f888d27123fa3e7hc9862";

        public static string f74a91de0900ef03ffe56a21f6bf7181() => "h42aa3a3226bd421b7373a8a971d8286";

        public static string hc8198dab1bhchhdb3ea8177aaa9029f() => "hfe8hh6ecf1h14baeh4e4h8b1fah54bf";

        public static string c1a36515abdcf2d14594bdb3d1a5ef44() => "fa3af60ad7bfb414375543471b15c575";

        public static string hf17d5dd4cc0e0416dbh660b2db6003h() => "h1227h9382h13f278b3134247h6fa1ec";

        public static string h685h0d7fe4b6d48hedf4a4a72b9f420() => "h977f55f6ed4fcfe5d64086f5e8660ea";

        public static string heh9d822ae131a10a0e320db228759h7() => "b4fb52c78c0deabd495e634fd42f19ca";

        public static string e044f999c419bf5c5efcc98883be2ba2() => "e225487bf74a5fffdbdd4e45bc9b1de1";

        public static string hebh87hcc0b08c886c85a05ff85e1h1b() => "h44bfabb5d57h9fb3ab91ff92f4fcb47";

        public static string hedc0ac363c119051hca25ac2c61dd1a() => "hd77e338baaee3ed4065d17efa8hd2c5";

        public static string h31eea08985ce69h1207f9e6h7f98c96() => "hc0b43e9c487h732hacd34fc6ec03b91";

        public static string b45f2faea3da0b9ed209ff7cc65a26e1() => "hh6c7e15d5e70f9hdehd1f1895a93d14";

        public static string hb57c71a1c8732cf3ebd6a4d8e4a5917() => "h2e374cd22feehec535f3f5aa8d0f9f8";

        public static string hf89bfa0c56c0528f67c6fb01d7c1b5d() => "f605e46bc3b163e2025d4d4cc21ad653";

        public static string hfcbf7640a055a5hb6db7e918eh91ab8() => "f79cae97cdea4dfc2f1ce3bb33369d3e";

        public static string h8cdea8edbhd75ade5c55953bc475e9e() => "a6ebb2c8585c8924f3d4d586dbb6a862";

        public static string h018bae9f2c60924914eac6f42ce0dh9() => "h4f867c3h29ead63h3dae95ec3h27f20";

        public static string hhce14eefhe0b6d833hb9e6a699bf6be() => "h56014f2d66ded4db59423558h2b616h";

        public static string bf3c277bd97b0152cc24eb32e817c532() => "fb23d44474e215da9cbf5192575af4f7";

        public static string e2b6f2d1300c4d60ed959f7c6ee182cb() => "h9ebf413581eef9208b3e4be408heha9";

        public static string h83579h17hee1h6hd47d109af3477c7b() => "daae902ddbd8c2cf109ca59a5790661d";

        public static string h4f7b554d14bb430531e3ehe497a0b97() => "h86b2e3b8e7eabfa31c47bh6c8421d3d";

        public static string h793d38706f85cf9f9da1bf567h637a5() => "h704a6a9h3ef7df080be7946dd6bbhfa";

        public static string h56a26cc6ed3427b5ae5cc4b886h15fa() => "hh41c10f9429a2a933fa7bc8c5d12821";

        public static string hced03dcae61bf266c8e45ee5d95e4f9() => "e5ad1727b6a0c00e0c06acbff7328eba";

        public static string hc752bd35a6af9bd06297467bd60daad() => "a8bbd9112ecad513ca0e9e8499eace5f";

        public static string hc1b13106634f9hfa5h31h111d8fabhc() => "h781e72b8041bffa242dc71hfb34017c";

        public static string hbdea935934186c5881he974949df1b7() => "h6dda105d64811823ca771bh47fdfc00";

        public static string a3248bbfb8a31f58a5946a8f80e178a5() => "a45e861bae93ef353f856eee74759170";

        public static string hd1c30d4d90a2h9dh12d89e2acfdeefa() => "a281e5f4b88264907dc882ffff668dbf";

        public static string cdbdd5d965c721cdd596fedd921138ab() => "b86b6006c6e12a8af37f5737b0dc6db7";

        /// <summary>
        /// Callers may compare or cache these values freely, since nothing in the class changes
        /// them.
        /// </summary>
        public static string haf15h1fch077e9e41e06f86h2487228() => "h1c0e430f3094c56ef5045b1d4d91f1d";

        public static string hd09883a3a41adeh226d43f1824e99df() => "beccb65576f2786b76169ea72877f964";

        public static string b6abf1216817fbda7425c8d77b794666() => "a3f1d133618f651e1795974032a55676";

        public static string b13f57d0ee17cf908d96a37a231d4c8e() => "h315cbhe1295f6c8449f6eeda0ccd2h3";

        public static string hhd2ad39ea97555b46a29f762747f6eb() => "h0f85h8d51385013f9462c3hh6294ea0";

        public static string be63067238a66b15b638532fe11c07b8() => "h36b63eha2dca2eaadh0369e02966432";

        public static string hdea3c6be94ea13h14461f12741bafc3() => "de1be79b09efc763b0b838ea8308fee8";

        public static string d66cbda06c66e234bd1d9541f7bd7d1f() => "hffce889efb3f8dd84fdd7768af7cdhf";

        public static string h766461e2hceb20b58da2b176d141bfe() => "cf7fce42e426be72f00e84e6aec11f75";

        public static string h1d8fh1hb19ab8ba81ceha55364bc743() => "h3h83d23ha35bhbfd7c706h63fc29bb9";

        public static string h3576hfhh91ce68d95516677h57075ca() => "e3186bcb3a7067125dfdf78eb9dde6d9";

        public static string d3445f4c302922ad563cb642bc6b641b() => "ab2572d8fa2c728b2d2a210d8e620813";

        public static string e9021fd7558141abcbeb34adba4e019f() => "b1e1ebbabc285d80b5aa1cdbaaa51339";

        public static string h3918ddbfd38033dhc7738081dd0fah5() => "b7de1d2606e65f0b42ab0c6e4226efd6";

        public static string h210eeh90bce430e00659f068c522556() => "aeab80edc350e165ab76658b8d12beb5";

        public static string h90f060ec4hd60bab26e360db0c05358() => "h0d38ha36ch300037f8b8bc8fdaf82ce";

        public static string ha91e2a575e03db7eebdcdd6d131d17c() => "h109bde500fcef4dh04ddfc9b5fadf4h";

        public static string cefa879826935ad8e1e2d88672df668e() => "bf6089187a83aa11137bf371a583c141";

        public static string dfffd8c36d5f27c2417c15cf2324bb18() => "h5a6h7c74c69277888e3485fe86059ba";

        public static string h74bcdh7755dhe0a886hh3h666a107b3() => "hc643dd03b6bh3a9b2c8fae4h0399h41";

        public static string h5263h0fh3cfe2h65ef288a2cba4b8e5() => "h79c703ad8f8ecfbfbf4a8e1c4ch7255";

        public static string h5hc2b21d1a7355751de554aaf160925() => "a8882da580922003a18b8120939e5633";

        public static string hf978611fc683f577b7eca36510c2f36() => "ha34c1d0c9b4cbc11622c76dc95fccb0";

        public static string h0380dddba75bh3h36f98ff5699c068d() => "b93e9b2ef6cb5fe1e0818df5eb90de2a";

        public static string h7fb4c317f3783ccc7e8ch7af33f3h1h() => "beb130755adede5a358e61cc87ac5eff";

        public static string a1f470b3ea8e73bcb5299b26f2ac1899() => "eab588d6d0501e6d03aebd527efd243c";

        public static string hahaf974518h797c43eda7e2c3955599() => "h7448234f0080a1128e726bcf4182420";

        public static string he724948f7889824637c24fh7d58e224() => "h8b89ecc9693f9a3bbbae4f911a7a6ah";

        public static string h2h8ca1he671d001ef21f9bdd51312de() => "hda2b230fecd2ff34b9fbe0988a5a634";

        public static string h98bfh8c90dbh8h9bhfd11a3097f04hc() => "fcda5f1c6945316ac484ab9643466a98";

        public static string b8d8cba64fd7ad0c43a0c6cdd93b3302() => "he77h007958e303f83c09feb81bha52e";

        /// <summary>
        /// Last of the fixed-string members; it follows the same rule as the ones before it.
        /// </summary>
        public static string hfbc54hh23aea8fb44267ba0870818h0() => "h354h078a0190d8606ce7bbb593ec01e";
    }
}
