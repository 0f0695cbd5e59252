/* Stands in for GetDriveTypeA of the Windows kernel32 library, which XLExplorer's DriveList and
   WindowsExplorer call; XLExplorer.dll.config maps it here. Takes a root path and answers from the
   file system mounted there: 1 = not there, 3 local disk, 4 network, 5 optical, 6 RAM, 0 other. */
#include <sys/vfs.h>

int GetDriveTypeA(const char *root) {
  struct statfs s;
  if (!root || statfs(root, &s) != 0) return 1;
  switch ((unsigned int)s.f_type) {
  case 0xEF53: case 0x58465342: case 0x9123683E: case 0x794C7630: case 0xF2F52010: case 0x4D44:
  case 0x5346544E: case 0x7366746E: case 0x2011BAB0: case 0x2FC12FC1: case 0x3153464A:
  case 0x52654973: case 0x482B: case 0x4244:
    return 3; /* ext2-4, xfs, btrfs, overlay, f2fs, fat, ntfs, exfat, zfs, jfs, reiserfs, hfs */
  case 0x6969: case 0x517B: case 0xFF534D42: case 0xFE534D42: case 0x564C: case 0x5346414F:
  case 0x73757245: case 0x00C36400:
    return 4; /* nfs, smb, cifs, smb2, ncp, afs, coda, ceph */
  case 0x9660: case 0x15013346:
    return 5; /* iso9660, udf */
  case 0x01021994: case 0x858458F6:
    return 6; /* tmpfs, ramfs */
  }
  return 0;
}
