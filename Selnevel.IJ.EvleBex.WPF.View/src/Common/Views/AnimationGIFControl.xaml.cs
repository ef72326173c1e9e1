/*
 * Plays an animated GIF in a WPF view through a Windows Forms PictureBox hosted in animatedForms,
 * and frees the image, box, host and buffer on disposal. Setting AnimationPath copies the file
 * into MStream, builds the Image from that stream and attaches the box. IsShowAnimation then
 * attaches or detaches the box without reloading the file. IsDisposeImage is bound to a Disposed
 * property on the DataContext, and turning it true calls Dispose. From that point on,
 * IsShowAnimation changes are ignored.
 */
using System.Drawing;
using System.IO;
using System.Windows;

namespace Selnevel.IJ.Common.View.Views
{
    public partial class AnimationGIFControl : DisposableViewBase
    {
        /// <summary>
        /// PictureBox参照
        /// </summary>
        private System.Windows.Forms.PictureBox Pbox { get;} = new System.Windows.Forms.PictureBox();
        /// <summary>
        /// メモリストリーム
        /// </summary>
        private MemoryStream MStream { get; set; } = new MemoryStream();

        public AnimationGIFControl()
        {
            InitializeComponent();
            // Disposed is looked up on the DataContext; when the view model sets it true, the
            // change handler disposes this control.
            this.SetBinding(IsDisposeImageProperty, "Disposed");
        }

        /// <summary>
        /// リソースを破棄する
        /// </summary>
        protected override void DisposeManagedResources()
        {
            // WindowFormsHostの開放処理
            animatedForms.Child = null;
            animatedForms?.Dispose();

            // Imageの解放
            if (Pbox.Image != null)
            {
                // The Image decodes frames from MStream, so it is disposed before the stream is
                // closed below.
                Pbox?.Image.Dispose();
                Pbox.Image = null;
            }

            // PictureBoxの開放(WindowFormsHostから解放すると再度アクセスすると例外が発生するため)
            Pbox?.Dispose();

            // メモリストリームの解放
            MStream?.Close();
        }

        /// <summary>
        /// リソースを破棄する(アンマネージリソースに対して行う)
        /// ※Windowのクローズは、アンマネージリソースまでの解放が行われているため、
        /// 　継承先で処理を定義する必要はない
        /// </summary>
        protected override void DisposeUnmanagedResources()
        { }


        /// <summary>アニメーションファイルのパス</summary>
        private string animationPath = string.Empty;
        /// <summary>
        /// アニメーションファイルのパス
        /// 値をセットするだけで、アニメーションが実行される
        /// </summary>
        public string AnimationPath
        {
            get { return animationPath; }
            set 
            {
                animationPath = value;
                // If the file is missing, the old image and stream stay untouched, but the new
                // path is still stored, so later IsShowAnimation changes find no file and do not
                // reattach the box.
                if (File.Exists(animationPath))
                {
                    // StreamからSetするので、ImageのFileは開きっぱなしにならない
                    // また、ファイルを保持できる
                    var fStream = new FileStream(animationPath, FileMode.Open, FileAccess.Read);

                    // SetLength sizes MStream to the file so that GetBuffer returns an array at
                    // least that long, and Read can then fill it in place.
                    MStream.SetLength(fStream.Length);
                    // Read writes straight into MStream's underlying buffer rather than through
                    // Write, so the stream's position is not moved by the copy.
                    fStream.Read(MStream.GetBuffer(), 0, (int)fStream.Length);
                    MStream.Flush();

                    // ファイルは閉じる
                    fStream.Close();

                    // GDI+ needs the source stream to stay open for the Image's whole lifetime to
                    // decode later GIF frames, which is why MStream stays open until disposal.
                    Pbox.Image = Image.FromStream(MStream);

                    Pbox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
                    // Attaching the box to the host displays it; Zoom scales the GIF to fit the
                    // box while keeping its aspect ratio.
                    animatedForms.Child = Pbox;
                }
            }
        }

        /// <summary>アニメーションを表示するか</summary>
        public bool IsShowAnimation
        {
            get { return (bool)GetValue(IsShowAnimationProperty); }
            set { SetValue(IsShowAnimationProperty, value); }
        }
        /// <summary>リソースを破棄するか</summary>
        public bool IsDisposeImage
        {
            get { return (bool)GetValue(IsDisposeImageProperty); }
            set { SetValue(IsDisposeImageProperty, value); }
        }

        public static readonly DependencyProperty IsShowAnimationProperty = RegisterDependency<bool>(nameof(IsShowAnimation));
        public static readonly DependencyProperty IsDisposeImageProperty = RegisterDependency<bool>(nameof(IsDisposeImage));

        /// <summary>
        /// IsShowAnimation defaults to true and IsDisposeImage to false, and both get the change
        /// callback; any other name gets default(T) with no callback.
        /// </summary>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(IsShowAnimation):
                    return DependencyProperty.Register(propertyName, typeof(T),
                                                typeof(AnimationGIFControl),
                                                new FrameworkPropertyMetadata(true,
                                                                              OnDependencyPropertyChanged));
                case nameof(IsDisposeImage):
                    return DependencyProperty.Register(propertyName, typeof(T),
                                                typeof(AnimationGIFControl),
                                                new FrameworkPropertyMetadata(false,
                                                                              OnDependencyPropertyChanged));
                default:
                    return DependencyProperty.Register(propertyName, typeof(T),
                        typeof(AnimationGIFControl),
                        new FrameworkPropertyMetadata(default(T)));
            }
        }

        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var control = obj as AnimationGIFControl;
            if (control != null)
            {
                // Once IsDisposeImage is true, this branch is skipped, so showing or hiding never
                // touches the released box and host.
                if (e.Property.Name == nameof(IsShowAnimation) &&
                    !control.IsDisposeImage)
                {
                    // Showing reattaches the box that is already loaded, and only when the stored
                    // path still names an existing file; nothing is reloaded from disk.
                    if (control.IsShowAnimation)
                    {
                        if (File.Exists(control.animationPath))
                        {
                            control.animatedForms.Child = control.Pbox;
                        }
                    }
                    else
                    {
                        // Hiding detaches the box from the host but keeps the image and stream for
                        // a later show.
                        control.animatedForms.Child = null;
                    }
                }
                if(e.Property.Name == nameof(IsDisposeImage) &&
                   control.IsDisposeImage)
                {
                    // Only a change to true disposes the control; setting IsDisposeImage back to
                    // false does nothing here.
                    control.Dispose();
                }
            }
        }
    }
}
