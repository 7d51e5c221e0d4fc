// Plain stand-in for EZ GUI's UIButton3D (AnBSoft): a button made of a 3D object, clicked like the other controls.
public class UIButton3D : AutoSpriteControlBase
{
}
