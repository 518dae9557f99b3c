// Loads the built NativeUtils module as the Node.js app does, and prints a PDF file through it.
// Usage: npm start -- <file.pdf> ['<options as JSON>'] [<licence file>]
const path = require('path');

const modulePath = path.join(__dirname, 'NativeUtils', 'bin', 'Debug', 'net10.0', 'NativeUtils');

function loadNativeUtils() {
  return require('node-api-dotnet/net10.0').require(modulePath);
}

function main([filePath, optionsJson, licensePath]) {
  if (!filePath) {
    console.error("Usage: npm start -- <file.pdf> ['<options as JSON>'] [<licence file>]");
    return 1;
  }

  const { NativeUtils } = loadNativeUtils();
  const nativeUtils = new NativeUtils();
  console.log(`isUsable: ${nativeUtils.isUsable()}`);

  const print = nativeUtils.printApi();
  if (licensePath) {
    console.log(`initializeAsposeLicense: ${print.initializeAsposeLicense(licensePath)}`);
  }

  const options = optionsJson ? JSON.parse(optionsJson) : undefined;
  console.log(`printPdfFile: ${print.printPdfFile(options ? { filePath, options } : { filePath })}`);
  return 0;
}

if (require.main === module) {
  process.exitCode = main(process.argv.slice(2));
}

module.exports = { loadNativeUtils };
